/*
 * Describes the 1823 model, reported with a "CA" prefix, as an entry with no connection types and
 * no discovery interface.
 */
using Gardavel.Device.DL;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.DL
{
    public class DL1823 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "CA1823";
        public int ModelId => 1823;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
            };
        }

        public override string GetHardwareIdentifier()
        {
            // This identifier is also returned by over half the DL classes.
            return "VID_2177&PID_4002";
        }

        #endregion
    }
}
