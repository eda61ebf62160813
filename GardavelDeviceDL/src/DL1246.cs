/*
 * Describes the 1246 model, reported as "CA1246"; it declares no connections and implements no
 * discovery interface or IGardavelDevice.
 */
using Gardavel.Device.DL;
using DeviceScanBase;

namespace Gardavel.Device.DL
{
    public class DL1246 : BaseDlDevice
    {
        #region public overrides/implementations

        public string DeviceReportedModelId => "CA1246";
        public int ModelId => 1246;

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[]
            {
            };
        }

        public override string GetHardwareIdentifier()
        {
            // Shares this identifier with many other DL classes.
            return "VID_2177&PID_4002";
        }

        #endregion
    }
}
