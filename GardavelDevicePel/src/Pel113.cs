/*
 * Registers model 113 as USB only: the connection list has a single Usb entry, the class
 * implements no Bluetooth interface, discovery calls the USB helper with 113, and listing returns
 * the base list.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    public class Pel113 : BasePelDevice, IUsbDevice, IGardavelDevice
    {
        public string DeviceReportedModelId => "113";

        public int ModelId => 113;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        /// <summary>
        /// Sole discovery path for this model.
        /// </summary>
        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            return base.GetDeviceList();
        }
    }
}
