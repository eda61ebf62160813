/*
 * Describes the 1550 model, reported as "CA1550", with no connection types and no discovery
 * interface, so beyond its two IDs it only overrides BaseDlDevice members.
 */
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1550 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "CA1550";
        public int ModelId => 1550;

        protected override void AddSupportedConnections()
        {
            // Left empty: no connection is supported.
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
