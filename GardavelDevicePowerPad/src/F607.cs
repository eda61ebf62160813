using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad F607 device using Bluetooth.
    /// </summary>
    public class F607 : BasePowerPadDevice, IBluetoothDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "F607";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 607;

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
        /// Returns the hardware identifier string for the F607 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // Plain model number with no bus prefix, unlike the USB and serial models'
            // identifiers.
            return "607";
        }

        /// <summary>
        /// Discovers F607 devices via Bluetooth.
        /// </summary>
        /// <returns>True if any F607 devices were found; otherwise, false.</returns>
        bool IBluetoothDevice.DiscoverDevice()
        {
            // Discovery matches on both the reported name and the numeric id; changing either
            // property changes which units are found.
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
        }

        /// <summary>
        /// Returns the list of discovered F607 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered F607 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
