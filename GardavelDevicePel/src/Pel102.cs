/*
 * Registers model 102 with the scan framework: it offers USB and Bluetooth connections, routes
 * serial and Bluetooth discovery to base helpers keyed by model 102, and returns the base device
 * list unchanged.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    public class Pel102 : BasePelDevice, ISerialDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "102";

        public int ModelId => 102;
        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb, ConnectionType.Bluetooth };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177+PID_6001";
        }

        bool ISerialDevice.DiscoverDevice()
        {
            return DiscoverDeviceBySerial(ModelId);
        }

        /// <summary>
        /// Bluetooth discovery passes both the string form the unit reports and the integer model
        /// number.
        /// </summary>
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
