/*
 * Describes the 1110 model, which declares no connection types and implements none of the
 * discovery interfaces or IGardavelDevice.
 */
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1110 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "1110";
        public int ModelId => 1110;

        protected override void AddSupportedConnections()
        {
            // The empty array leaves this model with no supported connection.
            connectionTypes = new ConnectionType[]
            {
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_4002";
        }

        #endregion
    }
}
