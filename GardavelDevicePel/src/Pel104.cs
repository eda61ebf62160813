/*
 * Registers model 104 for USB and Bluetooth discovery, each through a base helper keyed by 104,
 * with Bluetooth also given the reported model string. Models 105, 106, 112, 113 and 115 return
 * the same hardware identifier, so their model values and connection lists are what set these
 * classes apart.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    /// <summary>
    /// Found over USB and Bluetooth, and also lists found units through IGardavelDevice.
    /// </summary>
    public class Pel104 : BasePelDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "104";

        public int ModelId => 104;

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
