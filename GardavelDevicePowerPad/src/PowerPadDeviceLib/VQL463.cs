/*
 * Describes one USB power pad model for device scanning: it lists USB as its connection and
 * supplies its model number, reported model text and hardware identifier to the shared discovery
 * routine.
 */
using System.Collections.Generic;

using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

using Gardavel.Device.PowerPad;


namespace PowerPadDeviceLib
{
    public class VQL463 : BasePowerPadDevice, IUsbDevice, IGardavelDevice
    {
        public string DeviceReportedModelId { get { return "VQL 463"; } }
        public int ModelId { get { return 463; } }
        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { ConnectionType.Usb };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_0021";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // All three identifying values are passed together, so any change to one should be
            // checked against the others.
            return DiscoverPowerPadDeviceByUsb(ModelId, DeviceReportedModelId, GetHardwareIdentifier());
        }

        /// <summary>
        /// The interface call forwards to the inherited device list.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => GetDeviceList();
    }
}
