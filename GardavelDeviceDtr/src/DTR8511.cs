using DeviceScanBase.PluginInterfaces;
using System.Collections.Generic;

namespace Gardavel.Device.Dtr
{
    /// <summary>
    /// Model 8511; discovery uses the generic USB helper with no explicit identifiers.
    /// </summary>
    public class DTR8511 : BaseDtrDevice, IUsbDevice, IGardavelDevice
    {
        /// <summary>
        /// Gets the reported model ID of the device as reported by the hardware.
        /// In this case, it is the same as the device ID.
        /// </summary>
        public string DeviceReportedModelId
        {
            get { return "8511"; }
        }

        /// <summary>
        /// Model ID for the device.
        /// </summary>
        public int ModelId { get => 8511; }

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
            return "8511";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // Unlike model 8510, only the model number is passed; identifier matching is left to
            // the base helper.
            return DiscoverDeviceByUsb(ModelId);
        }

        /// <summary>
        /// Exposed only through IGardavelDevice, forwarding to the base list.
        /// </summary>
        List<DeviceScanBase.DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }
}
