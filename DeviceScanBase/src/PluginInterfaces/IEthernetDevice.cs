/*
 * Plugin contract for an Ethernet device, adding a single discovery call.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface IEthernetDevice : IGardavelDevice
    {
        bool DiscoverDevice();
    }
}
