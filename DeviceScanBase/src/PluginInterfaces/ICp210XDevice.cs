/*
 * Device plugin contract exposing a discovery call plus VID and PID strings.
 */
namespace DeviceScanBase.PluginInterfaces
{
    public interface ICp210XDevice : IGardavelDevice
    {
        bool DiscoverDevice();

        string VID { get; }

        string PID { get; }
    }
}
