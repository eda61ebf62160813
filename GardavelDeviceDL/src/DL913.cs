/*
 * Describes the USB-only 913 model, which is found through DiscoverDataLoggerDeviceByUsb given its
 * numeric and reported model IDs, and whose device list is reached through IGardavelDevice by
 * calling BaseDevice's implementation.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL913 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "913";
        public int ModelId => 913;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // Only the two model IDs are passed, not the vendor and product codes the
            // electrochemical path takes; many classes share this model's identifier.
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
