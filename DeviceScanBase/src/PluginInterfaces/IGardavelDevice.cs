/*
 * Members shared by every plugin device contract, including the list of discovered DeviceSettings.
 */
using System.Collections.Generic;

namespace DeviceScanBase.PluginInterfaces
{
    public interface IGardavelDevice
    {
        string Version { get; }
        string DeviceReportedModelId { get; }
        int ModelId { get; }
        List<DeviceSettings> GetDeviceList();
        string HardwareFamily { get; }
    }
}
