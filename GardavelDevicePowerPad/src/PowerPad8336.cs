using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.PowerPad
{
    /// <summary>
    /// PowerPad 8336 device using Serial connection.
    /// </summary>
    public class PowerPad8336 : BasePowerPadDevice, ISerialDevice, IGardavelDevice
    {
        /// <summary>
        /// The device identifier reported by this device model.
        /// </summary>
        public string DeviceReportedModelId => "8336";

        /// <summary>
        /// The numeric model identifier for this device.
        /// </summary>
        public int ModelId => 8336;

        /// <summary>
        /// Adds the supported connection types for this device (Serial).
        /// </summary>
        protected override void AddSupportedConnections()
        {
            // Serial is the only connection type declared for this model.
            connectionTypes = new ConnectionType[] { ConnectionType.Serial };
        }

        /// <summary>
        /// Returns the hardware identifier string for the 8336 device.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            // The same identifier is shared by the 8333 and 8436, so this string alone cannot tell
            // those models apart.
            return "VID_0403+PID_6001";
        }

        /// <summary>
        /// Discovers 8336 devices via Serial.
        /// </summary>
        /// <returns>True if any 8336 devices were found; otherwise, false.</returns>
        bool ISerialDevice.DiscoverDevice()
        {
            // The numeric id is what separates this model from others sharing the same hardware
            // identifier.
            return DiscoverDeviceBySerial(ModelId);
        }

        /// <summary>
        /// Returns the list of discovered PowerPad 8336 device settings.
        /// </summary>
        /// <returns>A list of DeviceSettings for discovered PowerPad 8336 devices.</returns>
        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            // Explicit interface member that hands back the list the base class builds during
            // discovery.
            return base.GetDeviceList();
        }
    }
}
