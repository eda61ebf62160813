/*
 * Describes the USB-only 10141E model; discovery hands DiscoverElectroChemicalDeviceByUsb the
 * numeric and reported model IDs plus the vendor and product codes of its hardware identifier.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL10141E : BaseDlDevice, IUsbDevice, IGardavelDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "10141E";
        /// <summary>
        /// Same pattern as 10101E: the trailing E of "10141E" becomes a final 1, giving 101411.
        /// </summary>
        public int ModelId => 101411;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_0017";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // These two codes must stay equal to the VID and PID of the identifier above.
            return DiscoverElectroChemicalDeviceByUsb(ModelId, DeviceReportedModelId, "2177", "0017");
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
