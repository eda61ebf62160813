/*
 * Describes the 1510 model, reachable over USB and Bluetooth, whose identifier has vendor code
 * 15AA rather than the 2177 used by most DL classes. USB discovery uses
 * DiscoverElectroChemicalDeviceByUsb with both IDs and the identifier's codes; Bluetooth discovery
 * passes the reported ID and then ModelId.
 */
using System.Collections.Generic;
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1510 : BaseDlDevice, IUsbDevice, IGardavelDevice, IBluetoothDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "1510";
        public int ModelId => 1510;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
                ConnectionType.Usb,
                ConnectionType.Bluetooth
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_15AA&PID_701C";
        }

        bool IUsbDevice.DiscoverDevice()
        {
            // "15AA" and "701C" must match the VID and PID in GetHardwareIdentifier.
            return DiscoverElectroChemicalDeviceByUsb(ModelId, DeviceReportedModelId, "15AA", "701C");
        }

        /// <summary>
        /// A separate explicit implementation is needed because IUsbDevice and IBluetoothDevice
        /// both declare DiscoverDevice.
        /// </summary>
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
