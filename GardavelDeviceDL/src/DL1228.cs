/*
 * Describes the 1228 model, reachable over USB and Bluetooth: each transport gets its own explicit
 * DiscoverDevice, since both interfaces declare a method with that name and signature. The USB
 * path passes only ModelId; the Bluetooth path passes the reported ID first and the numeric ID
 * second.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1228 : BaseDlDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "1228";
        public int ModelId => 1228;

        protected override void AddSupportedConnections()
        {
            // The two entries match the two discovery interfaces the class implements.
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb,
                ConnectionType.Bluetooth
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            return DiscoverDeviceByUsb(ModelId);
        }

        bool IBluetoothDevice.DiscoverDevice()
        {
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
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
