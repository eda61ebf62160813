using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad 8333 device using Serial connection.
    /// </summary>
    public class PowerPad8333 : BasePowerPadDevice, ISerialDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "8333";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 8333;

        /// <summary>
        /// Adds the supported connection types for this device (Serial).
        /// </summary>
        protected override void AddSupportedConnections()
        {
            // Serial is the only connection type declared for this model.
            connectionTypes = new ConnectionType[] { ConnectionType.Serial };
        }

        /// <summary>
        /// Returns the hardware identifier string for the 8333 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // The same identifier is shared by the 8336 and 8436, so this string alone cannot tell
            // those models apart.
            return "VID_0403+PID_6001";
        }

        /// <summary>
        /// Discovers 8333 devices via Serial.
        /// </summary>
        /// <returns>True if any 8333 devices were found; otherwise, false.</returns>
        bool ISerialDevice.DiscoverDevice()
        {
            // The numeric id is what separates this model from others sharing the same hardware
            // identifier.
            return DiscoverDeviceBySerial(ModelId);
        }

        /// <summary>
        /// Returns the list of discovered PowerPad 8333 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered PowerPad 8333 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
