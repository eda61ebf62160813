/*
 * Registers model 112 for USB and Bluetooth: both DiscoverDevice bodies are explicit interface
 * implementations that call base helpers with model 112, the Bluetooth one also passing the
 * reported string, and the device list is the base list unchanged.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    /// <summary>
    /// Found over USB and Bluetooth, and lists found units through IGardavelDevice.
    /// </summary>
    public class Pel112 : BasePelDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "112";

        public int ModelId => 112;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb, ConnectionType.Bluetooth };
        }

        /// <summary>
        /// Returns the identifier also used by models 104, 105, 106, 113 and 115.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        bool IBluetoothDevice.DiscoverDevice()
        {
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
        }
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            return base.GetDeviceList();
        }
    }
}
