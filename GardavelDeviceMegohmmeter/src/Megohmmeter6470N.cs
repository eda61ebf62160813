/*
 * Megohmmeter model found over a serial link using the base optical serial search rather than the
 * plain serial one. Serial is its single connection type, and listing is forwarded to the base
 * class.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Megohmmeter
{
    public class Megohmmeter6470N : BaseMegohmmeterDevice, ISerialDevice
    {
        public string DeviceReportedModelId => "US232R";
        public int ModelId => 232;

        #region IGardavelDevice Members
        protected override void AddSupportedConnections()
        {
            this.connectionTypes = new ConnectionType[] {  ConnectionType.Serial };
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList()
        {
            return base.GetDeviceList();
        }
        #endregion
        #region ISerialDevice Members
        /// <summary>
        /// Explicit, so discovery is reached only through ISerialDevice. The identifier returned
        /// below differs from the one used by the models that call DiscoverDeviceBySerial.
        /// </summary>
        bool ISerialDevice.DiscoverDevice()
        {
            return DiscoverDeviceByOpticalSerial();
        }
        public override string GetHardwareIdentifier()
        {
            return "VID_10C4&PID_EA60";
        }
        #endregion
    }
}
