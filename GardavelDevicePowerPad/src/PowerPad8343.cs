using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad 8343 (CA834x) device using USB connection.
    /// </summary>
    public class PowerPad8343 : BasePowerPadDevice, IUsbDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "CA834x";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 8345;

        /// <summary>
        /// Adds the supported connection types for this device (All).
        /// </summary>
        protected override void AddSupportedConnections()
        {
            // Declares every connection type, although discovery below only goes through the USB
            // path.
            connectionTypes = new ConnectionType[] { ConnectionType.All };
        }

        /// <summary>
        /// Returns the hardware identifier string for the PowerPad 8343 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Identical to the 8345 identifier; both classes rely on the same hardware match.
            return "VID_2177&PID_1008";
        }

        /// <summary>
        /// Discovers PowerPad 8343 devices via USB.
        /// </summary>
        /// <returns>True if PowerPad 8343 devices were found; otherwise, false.</returns>
        bool IUsbDevice.DiscoverDevice()
        {
            // Passes the id, the reported name and the hardware identifier, so all three
            // properties must stay consistent for discovery.
            return DiscoverPowerPadDeviceByUsb(ModelId, DeviceReportedModelId, GetHardwareIdentifier());
        }

        /// <summary>
        /// Returns the list of discovered PowerPad 8343 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered PowerPad 8343 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
