/*
 * Describes the USB-only 10101E model, whose discovery goes through
 * DiscoverElectroChemicalDeviceByUsb with both model IDs and the vendor and product parts of its
 * hardware identifier.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL10101E : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "10101E";
        /// <summary>
        /// The numeric ID puts a 1 where the reported ID has its trailing E: "10101E" becomes
        /// 101011.
        /// </summary>
        public int ModelId => 101011;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_0016";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // "2177" and "0016" repeat the VID and PID in GetHardwareIdentifier, so change both
            // together.
            return DiscoverElectroChemicalDeviceByUsb(ModelId, DeviceReportedModelId, "2177", "0016");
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
