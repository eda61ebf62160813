/*
 * Describes the USB-only L461 model, found with DiscoverDataLoggerDeviceByUsb from its numeric and
 * reported IDs and giving BaseDevice's device list through IGardavelDevice.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class L461 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "L461";
        /// <summary>
        /// 461 is the reported "L461" with the L removed.
        /// </summary>
        public int ModelId => 461;

        protected override void AddSupportedConnections()
        {
            // USB is the only entry, matching IUsbDevice as the one discovery interface
            // implemented.
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            // Shared with most other DL classes, so the model IDs passed at discovery are what
            // differ.
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDataLoggerDeviceByUsb(ModelId, DeviceReportedModelId);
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
