/*
 * Holds the plugin version parts, joined into the dotted string that BaseDlDevice reports.
 */
namespace Gardavel.Device.DL
{
    internal static class VersionInfo
    {
        public const string Version = "1.0.2.20260331";
        public const int Major = 1;
        public const int Minor = 0;
        public const int Build = 2;
        public const int Revision = 20260331;

        /// <summary>
        /// Built from the four int constants, not from Version, so keep both in step.
        /// </summary>
        public static string GetFullVersion() =>
            string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
    }
}
