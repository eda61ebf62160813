/*
 * Registry and WMI helpers that link a Bluetooth serial port to the paired device behind it.
 * GetContainerId reads the port's ContainerID from its Enum key, GetDeviceFriendlyName finds the
 * BTHENUM instance with the same ContainerID and returns its FriendlyName, and GetDeviceComPort
 * pulls the COM name from the WMI entity. BaseDevice calls them per port and keeps ports whose
 * friendly name passes DeviceModelIdMatches. Registry errors are rethrown as a new Exception whose
 * message carries the original's text.
 */
using Microsoft.Win32;
using System;
using System.Management;
using System.Text.RegularExpressions;

namespace DeviceScanBase
{
    public static class BluetoothInfoScan
    {
        /// <summary>
        /// DevType value written for Bluetooth entries.
        /// </summary>
        public static readonly string BT_COMMUNICATION_TYPE = "3";

        public static string GetContainerId(RegistryKey baseKey, ManagementObject comPortEntity)
        {
            // The device instance ID doubles as the key path under Enum.
            string deviceInstanceId = comPortEntity["PNPDeviceID"].ToString();
            string devicePath = "";

            if (String.IsNullOrEmpty(deviceInstanceId))
            {
                return null;
            }

            devicePath = "SYSTEM\\CurrentControlSet\\Enum\\" + deviceInstanceId;

            RegistryKey key = baseKey.OpenSubKey(devicePath);
            // Not all COM ports will have a container id (e.g.Incoming COM Port)
            if (key == null) { return null; }

            try
            {
                // A missing value, or one that is not a string, yields null.
                return key.GetValue("ContainerID") as string;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("An exception was thrown while retrieving the Container Id. {0}", ex));
            }
            finally
            {
                key.Close();
            }

        }

        public static string GetDeviceComPort(ManagementObject comPortEntity)
        {
            // Takes the first "(COMn)" in Name, in any case. "Standard Serial over Bluetooth link
            // (COM7)" gives "COM7"; text is returned as written, so "(com7)" gives "com7"; no
            // match gives null.
            Regex r = new Regex(@"\((COM\d+)\)", RegexOptions.IgnoreCase);
            Match m = r.Match(comPortEntity["Name"] as string);
            if (m.Success)
            {
                return m.Groups[1].Value;
            }
            return null;
        }

        public static bool DeviceModelIdMatches(string deviceFriendlyName, string deviceReportedModelId)
        {
            // Ordinal, case-sensitive substring test; id "913" matches "DL913-05521 Logger".
            if (deviceFriendlyName.Contains(deviceReportedModelId))
            {
                return true;
            }
            return false;
        }

        public static string GetDeviceFriendlyName(RegistryKey baseKey, string deviceContainerId)
        {
            string path = "SYSTEM\\CurrentControlSet\\Enum\\BTHENUM\\";
            // The parameter is reassigned to the BTHENUM subkey, so the finally below closes that
            // subkey and not the caller's key.
            baseKey = baseKey.OpenSubKey(path);
            // A machine that never had Bluetooth has no BTHENUM key.
            if (baseKey == null) { return null; }
            try
            {
                // we need to iterate the subkey of BTHENUM
                foreach (string subKeyName in baseKey.GetSubKeyNames())
                {
                    // Searches Dev_ subkeys only, in any case, as registry names are. The first
                    // instance whose ContainerID equals the given one, case-sensitively, supplies
                    // the name.
                    if (subKeyName.StartsWith("Dev_", StringComparison.OrdinalIgnoreCase))
                    {
                        using (RegistryKey subKey = baseKey.OpenSubKey(subKeyName))
                        {
                            foreach (string instanceSubKeyName in subKey.GetSubKeyNames())
                            {
                                using (RegistryKey instanceSubKey = subKey.OpenSubKey(instanceSubKeyName))
                                {
                                    if (deviceContainerId.Equals(instanceSubKey.GetValue("ContainerID") as string))
                                    {
                                        return instanceSubKey.GetValue("FriendlyName") as string;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("An error was encountered while traversing the BTHENUM path of the registry. {0}", ex));
            }
            finally
            {
                baseKey.Close();
            }
            return null;
        }
    }
}
