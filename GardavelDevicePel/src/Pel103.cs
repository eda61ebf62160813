/*
 * Registers model 103: it offers USB and Bluetooth connections, sends serial and Bluetooth
 * discovery through base helpers keyed by 103, and returns the base device list as is. Its
 * hardware identifier differs from that of every other PEL class here.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    public class Pel103 : BasePelDevice, ISerialDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "103";

        public int ModelId => 103;

        protected override void AddSupportedConnections()
        {
            // Serial discovery below is reached through the Usb entry here.
            connectionTypes = new[] { ConnectionType.Usb, ConnectionType.Bluetooth };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_0403+PID_6001";
        }

        /// <summary>
        /// Explicit implementations let ISerialDevice and IBluetoothDevice each bind their own
        /// DiscoverDevice body.
        /// </summary>
        bool ISerialDevice.DiscoverDevice()
        {
            return DiscoverDeviceBySerial(ModelId);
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
