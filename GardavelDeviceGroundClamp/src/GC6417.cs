/*
 * Describes model 6417 as a Bluetooth-only device and feeds its string and numeric model
 * identifiers into the inherited Bluetooth discovery and device-list logic.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.GroundClamp
{
    public class GC6417 : BaseGroundClampDevice, IBluetoothDevice, IGardavelDevice
    {
        public string DeviceReportedModelId => "6417";

        public int ModelId => 6417;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Bluetooth,
            };
        }

        /// <summary>
        /// Replaces the empty identifier returned by the base class with this model's number.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
            return "6417";
        }

        bool IBluetoothDevice.DiscoverDevice()
        {
            return DiscoverDeviceByBluetooth(this.DeviceReportedModelId, ModelId);
        }

        /// <summary>
        /// The explicit interface member passes the inherited device list through unchanged.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }
}
