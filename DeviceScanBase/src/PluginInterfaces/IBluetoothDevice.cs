/*
 * Plugin contract for a Bluetooth device, adding a single discovery call.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface IBluetoothDevice : IGardavelDevice
    {
        bool DiscoverDevice();
    }
}
