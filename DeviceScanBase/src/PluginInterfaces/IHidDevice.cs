/*
 * Device plugin contract whose only added member is a discovery call.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface IHidDevice : IGardavelDevice
    {
        bool DiscoverDevice();
    }
}
