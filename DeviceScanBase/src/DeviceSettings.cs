/*
 * A string-keyed property bag for one discovered device. The constructor seeds thirteen keys with
 * defaults, so every entry carries the same fields even when a scan sets only some of them. The
 * indexer returns null for unknown keys and adds or overwrites on write, and Settings exposes the
 * live dictionary.
 */
using System.Collections.Generic;

namespace DeviceScanBase
{
    public class DeviceSettings
    {
        public Dictionary<string, string> Settings { get { return settings; } }
        public string this[string Key]
        {
            get
            {
                if (settings.ContainsKey(Key))
                {
                    return settings[Key];
                }

                return null;
            }
            set
            {
                if (settings.ContainsKey(Key))
                {
                    settings[Key] = value;
                }
                else
                {
                    settings.Add(Key, value);
                }
            }
        }

        /// <summary>
        /// Initialised before the constructor body runs, so PopulateDefaultDeviceInfo can add to
        /// it.
        /// </summary>
        private Dictionary<string, string> settings = new Dictionary<string, string>();

        public DeviceSettings()
        {
            PopulateDefaultDeviceInfo();
        }

        /// <summary>
        /// Uses Add, so calling it again on the same instance throws on the first duplicate key.
        /// </summary>
        protected void PopulateDefaultDeviceInfo()
        {
            settings.Add("BpsRate", "0");
            settings.Add("BtAddr", "0,0,0,0,0,0");
            settings.Add("ComPort", "");
            settings.Add("DevType", "");
            settings.Add("Facility", "0");
            settings.Add("Format", "0");
            settings.Add("InstSerNum", "");
            settings.Add("Model", "0");
            settings.Add("PID", "0");
            settings.Add("ProdString", "");
            settings.Add("SerNum", "");
            settings.Add("Subsidiary", "0");
            settings.Add("VID", "0");
        }
    }
}
