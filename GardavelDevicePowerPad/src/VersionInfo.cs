/*
 * Holds the version as a constant string and as four integer parts; GetFullVersion joins the parts
 * with dots for BasePowerPadDevice.Version.
 */
using System;

namespace Gardavel.Device.PowerPad
{
    internal static class VersionInfo
    {
        public const string Version = "0.1.7.20260331";

        public const int Major = 0;
        public const int Minor = 1;
        public const int Build = 7;
        public const int Revision = 20260331;

        public static string GetFullVersion()
        {
            // Built from the integer parts, not from Version, so both must be kept equal by hand.
            return $"{Major}.{Minor}.{Build}.{Revision}";
        }
    }
}
