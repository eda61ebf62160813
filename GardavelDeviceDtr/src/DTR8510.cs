using DeviceScanBase.PluginInterfaces;
using System.Collections.Generic;

namespace Gardavel.Device.Dtr
{
    /// <summary>
    /// Model 8510 is the only one that passes explicit USB identifiers to a DTR-specific discovery
    /// helper.
    /// </summary>
    public class DTR8510 : BaseDtrDevice, IUsbDevice, IGardavelDevice
    {
        /// <summary>
        /// Gets the reported model ID of the device as reported by the hardware.
        /// In this case, it is the same as the device ID.
        /// </summary>
        public string DeviceReportedModelId
        {
            get { return "8510"; }
        }

        /// <summary>
        /// Must stay equal to DeviceReportedModelId and GetHardwareIdentifier; all three are
        /// written separately.
        /// </summary>
        public int ModelId { get => 8510; }

        protected override void AddSupportedConnections()
        {
            connectionTypes = new[] { DeviceScanBase.ConnectionType.Usb };
        }

        /// <summary>
        /// This method will return a hardware identifier that represents the model of the device.
        /// It doesn't represent a particular device, but rather the type of device.
        /// 
        /// It is used to track the specific model of the device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            return "8510";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // The two hex strings are passed as given, with ModelId tagging any unit found.
            return DiscoverDtrDeviceByUsb("10C4", "EA60", ModelId);        
        }

        /// <summary>
        /// Explicit implementation, so callers reach the base list only through IGardavelDevice.
        /// </summary>
        List<DeviceScanBase.DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }
}
