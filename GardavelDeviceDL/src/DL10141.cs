/*
 * Describes the 10141 model as a USB-only device that finds itself with DiscoverDeviceByUsb, given
 * just its numeric ModelId, and hands out its device list through IGardavelDevice by calling
 * BaseDevice's implementation.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL10141 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "10141";
        public int ModelId => 10141;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            // Many classes in this project return this same identifier, so it does not by itself
            // single out the 10141.
            return "VID_2177&PID_4002";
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
            return base.GetDeviceList();
        }

        #endregion
    }
}
