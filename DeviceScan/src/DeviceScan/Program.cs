/*
 * Command-line entry point that runs one scan and stores its results in the registry. Main seeds
 * default registry values and merges command-line settings with the values under USBIdent\Devices.
 * It then turns the SearchMask bits into connection types, loads plugins and finds devices
 * filtered by CallingWindowName. Finally it clears old DeviceN keys and writes the new ones.
 * SettingsReader turns either settings source into a name-to-string dictionary. LogToEventViewer
 * writes to the Windows Application event log and, by default, to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceScanBase;
using Microsoft.Win32;

namespace DeviceScan
{
    class Program
    {
        static void Main(string[] args)
        {
            
            var ds = new DeviceScanApplication();
            string CDAUserPath = @"Software\MiriFen\USBIdent\Devices";
            // Runs before the registry is read, so SearchMask and the other defaults exist on a
            // first run.
            DeviceScanApplication.CheckDefaultRegistry();

            // Arguments come first; registry values are added only for names the arguments lack,
            // so arguments win. An argument --SearchMask is stored as SearchMask, the registry's
            // name.
            Dictionary<string, string> settingsFromArgs = SettingsReader.Parse(args);
            Dictionary<string, string> userSettings;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(CDAUserPath))
            {
                // If OpenSubKey returns null, for example because seeding failed, Parse throws and
                // Main ends.
                userSettings = SettingsReader.Parse(key);
            }

            foreach (KeyValuePair<string, string> kvp in userSettings)
            {
                if (!settingsFromArgs.ContainsKey(kvp.Key))
                {
                    settingsFromArgs.Add(kvp.Key, kvp.Value);
                }
            }

            // A missing SearchMask counts as 0, and a non-numeric one makes int.Parse throw. A
            // value of 0 ends the run without scanning or touching any Device keys.
            int SearchMask = int.Parse(settingsFromArgs.ContainsKey("SearchMask") ? settingsFromArgs["SearchMask"] : "0");
            if (SearchMask == 0)
            {
                return;
            }

            // Each bit adds one connection type. For example, SearchMask 5 is 1 + 4 and adds USB
            // and Bluetooth, while the default 15 adds all four. Bits above 8 are ignored.
            if ((SearchMask & 1) > 0)
            {
                ds.AddInterface(ConnectionType.Usb);
            }

            if ((SearchMask & 2) > 0)
            {
                ds.AddInterface(ConnectionType.Serial);
            }

            if ((SearchMask & 4) > 0)
            {
                ds.AddInterface(ConnectionType.Bluetooth);
            }

            if ((SearchMask & 8) > 0)
            {
                ds.AddInterface(ConnectionType.Ethernet);
            }

            // LoadPlugins() adds this same path again; the loader keeps one copy of each path.
            ds.AddPath(@"C:/Program Files (x86)/DataView/DeviceScan");
            ds.LoadPlugins();

            // CallingWindowName serves as the hardware-family filter; when it is absent, "ALL"
            // lets every loaded plugin run.
            Dictionary<string, DeviceSettings> DevList = ds.FindDevices(settingsFromArgs.ContainsKey("CallingWindowName") ? settingsFromArgs["CallingWindowName"] : "ALL");

            // Old DeviceN keys are deleted before writing, so a run that finds fewer devices
            // leaves no stale entries past the new count.
            ds.ClearOldDeviceEntries();
            
            ds.WriteFoundDevices(DevList.Values.ToList(), WriteDestination.Registry);
        }

        private static void LogToEventViewer(string Message)
        {
            // Overload that also echoes the message to the console.
            LogToEventViewer(Message, true);
        }

        private static void LogToEventViewer(string Message, bool LogToConsole)
        {
            // Writes an Information entry to the Application log under the source name
            // "Application".
            using (System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("Application"))
            {
                eventLog.Source = "Application";
                eventLog.WriteEntry(Message, System.Diagnostics.EventLogEntryType.Information);
            }

            if (LogToConsole)
            {
                Console.WriteLine(Message);
            }
        }
    }

    public static class SettingsReader
    {
        /// <summary>
        /// Keeps only "--" names and the word after each. For args {"--SearchMask", "5", "extra"},
        /// the result is {SearchMask: "5"}. A "--" name as the last argument throws.
        /// </summary>
        public static Dictionary<string,string> Parse(string[] args)
        {
            Dictionary<string,string> Results = new Dictionary<string,string>();

            for (int i=0;i<args.Length;i++)
            {
                string arg = args[i];
                // Check if we have reached an argument
                if(arg.StartsWith("--",StringComparison.Ordinal))
                {
                    if(i+1 < args.Length)
                    {
                        // The value after a "--" name is taken even if it also starts with "--". A
                        // repeated name throws from Dictionary.Add. Words without "--" that are
                        // not values are ignored. The name is stored without its "--".
                        Results.Add(arg.Substring(2), args[++i]);
                    }
                    else
                    {
                        throw new Exception("There was an error while parsing the associated Arguments");
                    }
                }
            }
            return Results;
        }

        public static Dictionary<string, string> Parse(RegistryKey regKey)
        {
            Dictionary<string, string> Results = new Dictionary<string, string>();

            try
            {
                // The using disposes the caller's key when done, and reading values requires a
                // non-null key. Each value is stored through ToString, so a DWORD 15 becomes "15".
                // A value whose read or add fails is skipped silently, while a failure on the key
                // itself is rethrown.
                using (regKey)
                {
                    foreach(string nameValue in regKey.GetValueNames())
                    {
                         try
                        {
                            Results.Add(nameValue, regKey.GetValue(nameValue)?.ToString() );
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Results;
        }
    }
}
