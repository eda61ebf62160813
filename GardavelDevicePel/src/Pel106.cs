/*
 * Registers model 106: the connection list holds Usb and Bluetooth, USB and Bluetooth discovery
 * call base helpers keyed by 106, and listing returns the base result.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    public class Pel106 : BasePelDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "106";

        public int ModelId => 106;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb, ConnectionType.Bluetooth };
        }

        /// <summary>
        /// Same identifier string as models 104, 105, 112, 113 and 115.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        /// <summary>
        /// Bluetooth matching is given both "106" and 106.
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
