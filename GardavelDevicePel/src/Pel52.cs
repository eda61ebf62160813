/*
 * Declares an empty internal class with no base type, interfaces or members.
 */
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace Gardavel.Device.Pel
{
    internal class Pel52 
    {
    }
}
