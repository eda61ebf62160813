/*
 * Shared base for the megohmmeter model types. Version is built at read time from the four numeric
 * VersionInfo constants, not from the Version string. HardwareFamily is fixed to "MEG", and the
 * hardware identifier defaults to empty.
 */
using DeviceScanBase;

namespace Gardavel.Device.Megohmmeter
{
    internal static class VersionInfo
    {
        // DEVICE_VERSION:START
        public const string Version = "0.1.5.20260331";
        public const int Major = 0;
        public const int Minor = 1;
        public const int Build = 5;
        public const int Revision = 20260331;
        // DEVICE_VERSION:END

        public static string GetFullVersion() => string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
    }

    public abstract class BaseMegohmmeterDevice : BaseDevice
    {
        public override string Version => VersionInfo.GetFullVersion();

        public override string GetHardwareIdentifier()
        {
            // The serial and Bluetooth models in this set override this with their own identifier
            // string.
            return string.Empty;
        }

        public override string HardwareFamily
        {
            get { return "MEG"; }
        }

    }
}
