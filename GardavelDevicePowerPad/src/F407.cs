using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad F407 device using Bluetooth.
    /// </summary>
    public class F407 : BasePowerPadDevice, IBluetoothDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "F407";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 407;

        /// <summary>
        /// Adds the supported connection types for this device (Bluetooth).
        /// </summary>
        protected override void AddSupportedConnections()
        {
            // Replaces any previously set array, so this model is offered only over Bluetooth.
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Bluetooth
            };
        }

        /// <summary>
        /// Returns the hardware identifier string for the F407 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Plain model number with no bus prefix, unlike the USB and serial models'
            // identifiers.
            return "407";
        }

        /// <summary>
        /// Discovers F407 devices via Bluetooth.
        /// </summary>
        /// <returns>True if any F407 devices were found; otherwise, false.</returns>
        bool IBluetoothDevice.DiscoverDevice()
        {
            // Discovery matches on both the reported name and the numeric id; changing either
            // property changes which units are found.
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
        }

        /// <summary>
        /// Returns the list of discovered F407 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered F407 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
