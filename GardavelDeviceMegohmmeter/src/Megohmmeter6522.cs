/*
 * Megohmmeter model with an empty AddSupportedConnections override and no discovery interface.
 */
using DeviceScanBase;

namespace Gardavel.Device.Megohmmeter
{
    public class Megohmmeter6522 : BaseMegohmmeterDevice
    {
        #region IGardavelDevice Members
        protected override void AddSupportedConnections()
        {
        }
        #endregion
    }
}
