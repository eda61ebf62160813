/*
 * Megohmmeter model found over a serial link. Serial is its single connection type, and device
 * listing is forwarded unchanged to the base class. Discovery runs the base serial search and
 * reports a fixed hardware identifier string.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Megohmmeter
{
    public class Megohmmeter5060 : BaseMegohmmeterDevice, ISerialDevice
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
        /// Explicit implementation, so discovery is reached only through an ISerialDevice
        /// reference; it passes no model values to the base search.
        /// </summary>
        bool ISerialDevice.DiscoverDevice()
        {
            return DiscoverDeviceBySerial();
        }
        public override string GetHardwareIdentifier()
        {
            return "VID_0403+PID_6001";
        }
        #endregion
    }
}
