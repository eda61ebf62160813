/*
 * Plugin contract for a USB device, adding a single discovery call.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface IUsbDevice : IGardavelDevice
    {
        bool DiscoverDevice();
    }
}
