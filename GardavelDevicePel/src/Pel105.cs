/*
 * Registers model 105 with USB and Bluetooth connections; each discovery interface is implemented
 * explicitly and calls the matching base helper with model 105, and the device list comes straight
 * from the base class.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    public class Pel105 : BasePelDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "105";

        public int ModelId => 105;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb, ConnectionType.Bluetooth };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        /// <summary>
        /// The Bluetooth helper takes the text id "105" as well as the integer model.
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
