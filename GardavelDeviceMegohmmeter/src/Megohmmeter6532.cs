/*
 * Megohmmeter model found over Bluetooth. Bluetooth is its single connection type, and device
 * listing is forwarded unchanged to the base class. Discovery hands the reported model id "6532"
 * and the numeric id 6532 to the base Bluetooth search.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Megohmmeter
{
    public class Megohmmeter6532 : BaseMegohmmeterDevice, IBluetoothDevice
    {
        public string DeviceReportedModelId => "6532";
        public int ModelId => 6532;

        #region IGardavelDevice Members
        protected override void AddSupportedConnections()
        {
            this.connectionTypes = new ConnectionType[] { ConnectionType.Bluetooth };
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            return base.GetDeviceList();
        }
        #endregion
        #region IBluetoothDevice Members
        /// <summary>
        /// Reached only through an IBluetoothDevice reference. The identifier returned below is the
        /// same text as DeviceReportedModelId, so the two must change together.
        /// </summary>
        bool IBluetoothDevice.DiscoverDevice()
        {
            return DiscoverDeviceByBluetooth(DeviceReportedModelId, ModelId);
        }
        public override string GetHardwareIdentifier()
        {
            return "6532";
        }
        #endregion
    }
}
