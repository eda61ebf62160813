/*
 * Abstract base for the PEL model classes: it sets the family name, builds the version from
 * VersionInfo and defaults the hardware identifier to empty.
 */
using System;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;


namespace Gardavel.Device.Pel
{
    public abstract class BasePelDevice : BaseDevice
    {

        public override string Version => VersionInfo.GetFullVersion();

        public override string GetHardwareIdentifier()
        {
            return string.Empty;
        }

        public override string HardwareFamily => "PEL";
    }
}
