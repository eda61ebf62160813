/*
 * Describes the USB-only L411 model, discovered through DiscoverDataLoggerDeviceByUsb with both
 * model IDs, and exposing BaseDevice's device list through IGardavelDevice.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class L411 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "L411";
        /// <summary>
        /// The numeric ID drops the leading L: "L411" becomes 411.
        /// </summary>
        public int ModelId => 411;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            // Identical to L412, L461, DL913 and DL914, so this string alone does not tell these
            // models apart.
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // The reported ID with its L goes to the base class along with the bare number.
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
