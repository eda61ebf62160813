/*
 * Describes the 1227 model, whose reported ID carries a "CA" prefix that the numeric ModelId
 * drops.
 */
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1227 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "CA1227";
        public int ModelId => 1227;

        protected override void AddSupportedConnections()
        {
            // No connection types are declared, and no discovery interface is implemented.
            connectionTypes = new ConnectionType[]
            {
            };
        }

        public override string GetHardwareIdentifier()
        {
            return "VID_2177&PID_0009";
        }

        #endregion
    }
}
