/*
 * Collects device-discovery plugins for four connection types, asks each matching plugin to
 * discover devices, and stores what it finds under HKCU\Software\MiriFen\USBIdent. A caller
 * registers connection types with AddInterface and plugin paths with AddPath, then calls
 * LoadPlugins. FindDevices then reads the four typed plugin collections that were handed to the
 * loader. FindDevices returns devices keyed by their ComPort setting. ClearOldDeviceEntries
 * removes the DeviceN keys of an earlier run, and WriteFoundDevices writes the new count and one
 * DeviceN key per device. CheckDefaultRegistry and CreateRegKeyIfNotExist seed default values
 * without overwriting ones already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Gardavel.Core.Plugins;
using Microsoft.Win32;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;

namespace DeviceScan
{
    /// <summary>
    /// Gathers the connection-type plugins, runs discovery through them and mirrors the results
    /// into HKCU under Software\MiriFen\USBIdent, where other programs read them.
    /// </summary>
    public class DeviceScanApplication
    {
        /// <summary>
        /// Add a path for Plugin loader to search for plugins
        /// </summary>
        /// <param name="path"></param>
        public void AddPath(string path)
        {
            pLoader.AddPath(path);
        }

        /// <summary>
        /// One loader serves all connection types. Each InterfacePlugin below is a typed collection
        /// that AddInterface hands to it, and FindDevices reads the four of them in a fixed order.
        /// </summary>
        private PluginLoader pLoader = new PluginLoader();
        private InterfacePlugin<IBluetoothDevice> bluetoothDevices = new InterfacePlugin<IBluetoothDevice>();
        private InterfacePlugin<IUsbDevice> usbDevices = new InterfacePlugin<IUsbDevice>();
        private InterfacePlugin<ISerialDevice> serialDevices = new InterfacePlugin<ISerialDevice>();
        private InterfacePlugin<IEthernetDevice> ethernetDevices = new InterfacePlugin<IEthernetDevice>();
        /// <summary>
        /// Add an interface type to search for.
        /// </summary>
        /// <param name="type"></param>
        public void AddInterface(DeviceScanBase.ConnectionType type)
        {
            // Each connection type maps to exactly one collection. A value outside the four named
            // cases, such as a cast integer, throws ArgumentException. Calling this twice for the
            // same type passes the same collection to the loader again.
            switch (type)
            {
                case ConnectionType.Bluetooth:
                    pLoader.AddInterface(bluetoothDevices);
                    break;

                case ConnectionType.Usb:
                    pLoader.AddInterface(usbDevices);
                    break;

                case ConnectionType.Serial:
                    pLoader.AddInterface(serialDevices);
                    break;

                case ConnectionType.Ethernet:
                    pLoader.AddInterface(ethernetDevices);
                    break;
                default:
                    throw new ArgumentException("Unsupported connection type.");
            }
        }

        /// <summary>
        /// Load all available plugins.
        /// </summary>
        public void LoadPlugins(string path)
        {
            // The path is added on every call; the loader skips a path it already has.
            AddPath(path);
            pLoader.LoadPlugins();
        }

        public void LoadPlugins()
        {
            // Uses the fixed install folder as the plugin path; Main calls this after its
            // AddInterface calls.
            LoadPlugins(@"C:/Program Files (x86)/DataView/DeviceScan");
        }

        /// <summary>
        /// Check if registry key "Software\MiriFen\USBIdent\Devices" exists, if not it will create it with default settings
        /// </summary>
        public static void CheckDefaultRegistry()
        {
            // Every failure inside is written to the console and swallowed, so the caller goes on
            // even when HKCU could not be written.
            try
            {

                // Open subkey "Software\\MiriFen\\USBIdent\\Devices"
                using (RegistryKey devicesKey = Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent\Devices"))
                {
                    if (devicesKey == null)
                    {
                        Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent\Devices");
                    }

                    // Values are only set when absent, so settings a user has changed survive. The
                    // SearchMask default 15 sets bits 1, 2, 4 and 8, which Program reads as all
                    // four connection types. NumFound starts at 0 until WriteFoundDevices replaces
                    // it.
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\Devices", "SearchMask", "15");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\Devices", "NumFound", "0");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\Devices", "CallingClassName", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\Devices", "CallingWindowName", "ALL");
                }

                // Open subkey "Software\\MiriFen\\USBIdent"
                using (RegistryKey userKey = Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent"))
                {
                    if (userKey == null)
                    {
                        Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent");
                    }
                    // Seeds ten sibling keys, User0 to User9, each with a Name value of "--"
                    // unless one is already there.
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User0", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User1", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User2", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User3", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User4", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User5", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User6", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User7", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User8", "Name", "--");
                    CreateRegKeyIfNotExist(@"Software\MiriFen\USBIdent\User9", "Name", "--");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error checking/creating registry key: " + ex.Message);
            }
        }

        /// <summary>
        /// Opens keyPath under HKCU for writing, creating it if it is missing, and writes
        /// defaultValue as a string only when keyName has no value; an existing value is left
        /// untouched whatever its type. Returns true after both steps, or false after logging any
        /// exception. The key is closed in the finally block on both paths.
        /// </summary>
        public static bool CreateRegKeyIfNotExist(string keyPath, string keyName, string defaultValue)
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(keyPath, true);
            try
            {

                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(keyPath);
                }

                if (regKey.GetValue(keyName) == null)
                {
                    regKey.SetValue(keyName, defaultValue);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error checking/creating registry key: " + ex.Message);
                return false;
            }
            finally
            {
                regKey.Close();
            }
        }

        /// <summary>
        /// Returns discovered devices keyed by each device's ComPort setting. A plugin takes part
        /// when FilterHardwareFamily is exactly "ALL" or contains its HardwareFamily as a
        /// substring, so the filter "ABC,XYZ" selects families ABC and XYZ and also a family "BC".
        /// Plugins are tried in the order Bluetooth, USB, Serial, Ethernet. When two devices report
        /// the same ComPort, the first one kept wins, so a Bluetooth entry hides a later USB one on
        /// that port. A plugin whose DiscoverDevice returns false adds nothing.
        /// </summary>
        public Dictionary<string, DeviceSettings> FindDevices(string FilterHardwareFamily)
        {
            Dictionary<string, DeviceSettings> devices = new Dictionary<string, DeviceSettings>();

            // Find and enumerate Bluetooth devices
            foreach (IBluetoothDevice d in bluetoothDevices.GetValues().Where(d => FilterHardwareFamily.Contains(d.HardwareFamily) || FilterHardwareFamily.Equals("ALL")))
            {
                if (d.DiscoverDevice())
                {
                    foreach (DeviceSettings device  in d.GetDeviceList())
                    {
                        // ContainsKey guards Add, which would throw on a repeated key.
                        if(!devices.ContainsKey(device["ComPort"]))
                        {
                            devices.Add(device["ComPort"],device);
                        }
                    }
                }
            }
            // Find and enumerate USB devices
            foreach (IUsbDevice d in usbDevices.GetValues().Where(d => FilterHardwareFamily.Contains(d.HardwareFamily) || FilterHardwareFamily.Equals("ALL")))
            {
                if (d.DiscoverDevice())
                {
                    foreach (DeviceSettings device in d.GetDeviceList())
                    {
                        if (!devices.ContainsKey(device["ComPort"]))
                        {
                            devices.Add(device["ComPort"], device);
                        }
                    }
                }
            }
            // Find and enumerate Serial devices
            foreach (ISerialDevice d in serialDevices.GetValues().Where(d => FilterHardwareFamily.Contains(d.HardwareFamily) || FilterHardwareFamily.Equals("ALL")))
            {
                if (d.DiscoverDevice())
                {
                    foreach (DeviceSettings device in d.GetDeviceList())
                    {
                        if (!devices.ContainsKey(device["ComPort"]))
                        {
                            devices.Add(device["ComPort"], device);
                        }
                    }
                }
            }
            // Find and enumerate Ethernet devices
            foreach (IEthernetDevice d in ethernetDevices.GetValues().Where(d => FilterHardwareFamily.Contains(d.HardwareFamily) || FilterHardwareFamily.Equals("ALL")))
            {
                if (d.DiscoverDevice())
                {
                    foreach (DeviceSettings device in d.GetDeviceList())
                    {
                        if (!devices.ContainsKey(device["ComPort"]))
                        {
                            devices.Add(device["ComPort"], device);
                        }
                    }
                }
            }
            return devices;
        }

        /// <summary>
        /// Writes NumFound as the decimal text of the list count, then creates Device{i} for each
        /// index i. Three devices give NumFound "3" and keys Device0, Device1 and Device2 under
        /// USBIdent, not under Devices. Each setting becomes a value named by its key. Keys left
        /// from a longer earlier list are not removed here; Main calls ClearOldDeviceEntries first
        /// to remove them.
        /// </summary>
        public void WriteFoundDevices(List<DeviceSettings> foundDevices, WriteDestination writeDestination)
        {
            using (RegistryKey NumFoundBase = Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent\Devices"))
            {
                NumFoundBase.SetValue("NumFound", foundDevices.Count.ToString());
            }

            for (int i = 0; i < foundDevices.Count; i++)
            {
                // Write Device to Device[i] key
                using (RegistryKey rKey = Registry.CurrentUser.CreateSubKey(string.Format(@"Software\MiriFen\USBIdent\Device{0}", i)))
                {
                    foreach (var setting in foundDevices[i].Settings)
                    {
                        rKey.SetValue(setting.Key, setting.Value);
                        // Flush asks the registry to write the key's changes out after every
                        // value, rather than once per key.
                        rKey.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only subkeys named exactly Device followed by digits, in any case, as registry
        /// names are. Devices, User0 and similar names don't match the anchored pattern.
        /// </summary>
        public void ClearOldDeviceEntries()
        {
            Regex deviceString = new Regex(@"^Device\d+$", RegexOptions.IgnoreCase);
            // Opens the USBIdent key for writing, which DeleteSubKeyTree needs; if the key is
            // missing, there is nothing to clear. The false argument keeps a subkey that has
            // already vanished from throwing.
            using (RegistryKey rKey = Registry.CurrentUser.OpenSubKey(@"Software\MiriFen\USBIdent\", true))
            {
                if(rKey != null)
                {
                    // GetSubKeyNames returns an array taken before the loop, so deleting keys
                    // inside the loop does not disturb the enumeration.
                    foreach(string keyName in rKey.GetSubKeyNames())
                    {
                        if(deviceString.IsMatch(keyName))
                        {
                            rKey.DeleteSubKeyTree(keyName, false);
                        }
                    }
                }
            }
        }
    }
}
