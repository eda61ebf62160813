/*
 * Describes the L452 model, reached over a serial port or Bluetooth rather than USB, kept in its
 * own namespace but still a BaseDlDevice. Serial discovery passes only ModelId; Bluetooth
 * discovery passes the reported ID and then ModelId.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.L452
{
    public class L452 : BaseDlDevice, ISerialDevice, IGardavelDevice, IBluetoothDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "L452";
        /// <summary>
        /// The numeric ID drops the "L" of the reported ID: "L452" becomes 452.
        /// </summary>
        public int ModelId => 452;

        protected override void AddSupportedConnections()
        {
            // new[] infers ConnectionType[] from the elements; the two entries match the serial
            // and Bluetooth interfaces implemented.
            connectionTypes = new[]
            {
                ConnectionType.Serial,
                ConnectionType.Bluetooth
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_0403+PID_6001";
        }

        bool ISerialDevice.DiscoverDevice()
        {
            return DiscoverDeviceBySerial(ModelId);
        }

        bool IBluetoothDevice.DiscoverDevice()
        {
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
        }

        #endregion

        #region Explicitly implemented interface members

        List<DeviceScanBase.DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            return base.GetDeviceList();
        }

        #endregion
    }
}
