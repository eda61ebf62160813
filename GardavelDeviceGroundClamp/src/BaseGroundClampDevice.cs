using DeviceScanBase;

namespace Gardavel.Device.GroundClamp
{
    /// <summary>
    /// Shared base for the ground-clamp models, giving every model the same hardware family and
    /// package version.
    /// </summary>
    public abstract class BaseGroundClampDevice : BaseDevice
    {
        /// <summary>
        /// Version identifier of this package.
        /// </summary>
        public override string Version => VersionInfo.GetFullVersion();

        public override string GetHardwareIdentifier()
        {
            // Models override this with their own identifier; the base has none.
            return string.Empty;
        }

        /// <summary>
        /// The hardware family reported for the device.
        /// </summary>
        public override string HardwareFamily => "GTC";

        protected BaseGroundClampDevice() : base()
        { }
    }
}
