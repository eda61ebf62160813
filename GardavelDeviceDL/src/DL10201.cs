/*
 * Describes the USB-only 10201 model, which, unlike 10101 and 10141, is discovered through
 * DiscoverElectroChemicalDeviceByUsb and so passes its reported ID and hardware codes along with
 * ModelId.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL10201 : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        /// <summary>
        /// Here the reported and numeric IDs hold the same digits, with no letter suffix.
        /// </summary>
        public string DeviceReportedModelId => "10201";
        public int ModelId => 10201;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_0022";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // The "2177" and "0022" arguments mirror the VID and PID returned by
            // GetHardwareIdentifier.
            return DiscoverElectroChemicalDeviceByUsb(ModelId, DeviceReportedModelId, "2177", "0022");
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
