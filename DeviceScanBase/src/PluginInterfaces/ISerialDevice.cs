/*
 * Serial plugin contract, adding discovery and GetHardwareIdentifier to the shared members.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface ISerialDevice : IGardavelDevice
    {
        bool DiscoverDevice();
        string GetHardwareIdentifier();
    }
}
