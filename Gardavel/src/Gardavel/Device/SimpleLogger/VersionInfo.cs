/*
 * Holds the version numbers behind BaseSimpleLoggerDevice.Version; GetFullVersion joins Major,
 * Minor, Build and Revision with dots and never reads the Version string.
 */
using System;

namespace Gardavel.Device.SimpleLogger
{
    internal static class VersionInfo
    {
        public const string Version = "0.1.9.20260608";
        public const int Major = 0;
        public const int Minor = 1;
        public const int Build = 9;
        public const int Revision = 20260608;

        public static string GetFullVersion()
        {
            return $"{Major}.{Minor}.{Build}.{Revision}";
        }
    }
}
