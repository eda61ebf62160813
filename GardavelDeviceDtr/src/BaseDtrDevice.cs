using System;
using DeviceScanBase;

namespace Gardavel.Device.Dtr
{
    /// <summary>
    /// Base for every model in the family; fixes the family name and version so models differ only
    /// in model number, identifier and discovery.
    /// </summary>
    public abstract class BaseDtrDevice : BaseDevice
    {
        /// <summary>
        /// Gets the software version or meta data for a hardware device.
        /// </summary>
        public override string Version
        {
            get
            {
                // Reported version is built from the numeric fields, not from the Version string
                // constant.
                return VersionInfo.GetFullVersion();
            }
        }

        /// <summary>
        /// This method will return a hardware identifier for the device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Empty unless a model overrides it; each shown model returns its own model number.
            return string.Empty;
        }

        public override string HardwareFamily
        {
            get { return "DTR"; }
        }

    }
}
