using System;
using DeviceScanBase;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// Base class for all PowerPad device types.
    /// Provides common version information.
    /// </summary>
    public abstract class BasePowerPadDevice : BaseDevice
    {
        /// <summary>
        /// Returns the full version string from VersionInfo.
        /// </summary>
        public override string Version => VersionInfo.GetFullVersion();

        /// <summary>
        /// Returns an empty string by default.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Models that do not override this report an empty identifier, so callers cannot rely
            // on a non-empty value from the family base alone.
            return string.Empty;
        }

        /// <summary>
        /// The hardware family name for all PowerPad devices.
        /// </summary>
        public override string HardwareFamily => "PowerPad";
    }
}
