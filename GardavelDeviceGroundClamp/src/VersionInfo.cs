namespace Gardavel.Device.GroundClamp
{
    /// <summary>
    /// Each device's Version is reported as {Major}.{Minor}.{Build}.{Revision}.
    /// </summary>
    internal static class VersionInfo
    {
        public const string Version = "0.1.8.20260728";

        public const int Major = 0;
        public const int Minor = 1;
        public const int Build = 8;
        public const int Revision = 20260728;

        /// <summary>
        /// Gets the full version number of this package.
        /// </summary>
        public static string GetFullVersion()
        {
            // Built from the four parts rather than the Version constant, so the parts and that
            // string must be kept in step.
            return $"{Major}.{Minor}.{Build}.{Revision}";
        }
    }
}
