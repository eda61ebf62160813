/*
 * Holds version constants and joins the four numeric parts into the dotted string that
 * BaseDtrDevice returns as Version.
 */
using System;

namespace Gardavel.Device.Dtr
{
    internal static class VersionInfo
    {
        public const string Version = "0.1.12.20260728";

        public const Int32 Major    = 0;
        public const Int32 Minor    = 1;
        public const Int32 Build    = 12;
        public const Int32 Revision = 20260728;

        public static string GetFullVersion()
        {
            // Built from the parts rather than the Version constant, so both must be edited
            // together to keep them equal.
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }
    }
}
