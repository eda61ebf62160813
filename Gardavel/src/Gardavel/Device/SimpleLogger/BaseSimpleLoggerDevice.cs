/*
 * Common base for the Simple Logger models: it reports its version from VersionInfo, an empty
 * hardware identifier, the fixed VID and PID pair that subclasses pass to discovery, and a single
 * connection entry that combines three flags.
 */
using DeviceScanBase;
using DeviceScanBase.DeviceIOMethods;
using System;

namespace Gardavel.Device.SimpleLogger
{
    public abstract class BaseSimpleLoggerDevice : BaseDevice
    {
        public override string Version => VersionInfo.GetFullVersion();

        public override string GetHardwareIdentifier()
        {
            return string.Empty;
        }

        public string VID { get { return "10C4"; } }
        public string PID { get { return "EA60"; } }

        protected override void AddSupportedConnections()
        {
            connectionTypes = new ConnectionType[] { ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }

        public override string HardwareFamily
        {
            get { return "Simple Logger"; }
        }
    }
}
