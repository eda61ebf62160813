using System;

namespace Gardavel.App.DeviceScan
{
    /// <summary>
    /// Version information for the Garralor module
    /// </summary>
    internal static class VersionInfo
    {
        /// <summary>
        /// Current version of this GARDAVEL.Application.DeviceScan package
        /// Format: major.minor.build.revision
        /// </summary>
        public const string Version = "0.1.5.20260331";
        
        /// <summary>
        /// Major version number
        /// </summary>
        public const int Major = 0;
        
        /// <summary>
        /// Minor version number
        /// </summary>
        public const int Minor = 1;
        
        /// <summary>
        /// Build/Patch number
        /// </summary>
        public const int Build = 5;
        
        /// <summary>
        /// Revision number (often build identifier)
        /// </summary>
        public const int Revision = 20260331;
        
        /// <summary>
        /// Gets the full version string
        /// </summary>
        public static string GetFullVersion()
        {
            // Built from the four numeric constants rather than returning Version, so the two
            // agree only while the constants and the Version string are edited together.
            return $"{Major}.{Minor}.{Build}.{Revision}";
        }
    }
}
