/*
 * Abstract base for the DL model classes: it fixes their family to "DL" and reports the plugin
 * build as their Version.
 */
using DeviceSettings = DeviceScanBase.DeviceSettings;

namespace Gardavel.Device.DL
{
    public abstract class BaseDlDevice : DeviceScanBase.BaseDevice
    {
        public override string Version => VersionInfo.GetFullVersion();

        public override string GetHardwareIdentifier()
        {
            return string.Empty;
        }

        public override string HardwareFamily => "DL";
    }
}
