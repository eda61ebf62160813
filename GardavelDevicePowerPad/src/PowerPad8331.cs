using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad 8331 device using USB connection.
    /// </summary>
    public class PowerPad8331 : BasePowerPadDevice, IUsbDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "8331";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 8331;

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
        /// Returns the hardware identifier string for the 8331 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Windows-style hardware id that the scanning tool matches against attached USB
            // devices.
            return "VID_2177&PID_9999";
        }

        /// <summary>
        /// Discovers 8331 devices via USB.
        /// </summary>
        /// <returns>True if any 8331 devices were found; otherwise, false.</returns>
        bool IUsbDevice.DiscoverDevice()
        {
            // Only the numeric id is passed here; the reported name is not used for USB matching.
            return DiscoverDeviceByUsb(ModelId);
        }

        /// <summary>
        /// Returns the list of discovered PowerPad 8331 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered PowerPad 8331 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
