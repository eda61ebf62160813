/*
 * Describes the 10101 model as a USB-only device: it lists USB as its one connection, gives a USB
 * hardware identifier in vendor and product form, and finds itself through DiscoverDeviceByUsb,
 * which receives only the numeric ModelId. Its device list is exposed through IGardavelDevice by
 * calling BaseDevice's implementation.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL10101 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "10101";
        public int ModelId => 10101;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_000C";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        #endregion

        #region Explicitly implemented interface members

        /// <summary>
        /// Explicit implementation so the list is reached through IGardavelDevice.
        /// </summary>
        List<DeviceScanBase.DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // A base. call is not virtual, so an override in a subclass of this model would not be
            // reached here.
            return base.GetDeviceList();
        }

        #endregion
    }
}
