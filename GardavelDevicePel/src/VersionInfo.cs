/*
 * Holds version parts as constants and joins them for BasePelDevice.Version.
 */
using System;

namespace Gardavel.Device.Pel
{
    static class VersionInfo
    {
        public const int Major = 0;
        public const int Minor = 1;
        public const int Build = 8;
        public const int Revision = 20260331;

        public static string GetFullVersion()
        {
            // Major 0, Minor 1, Build 8 and Revision give the Version constant's text.
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }

        public const string Version = "0.1.8.20260331";
    }
}
