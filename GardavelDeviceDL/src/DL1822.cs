/*
 * Describes the 1822 model, reported as "DL1822"; no connection types are declared and no
 * discovery interface is implemented.
 */
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1822 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "DL1822";
        public int ModelId => 1822;

        protected override void AddSupportedConnections()
        {
            // An empty list, so this model offers no connection.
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
