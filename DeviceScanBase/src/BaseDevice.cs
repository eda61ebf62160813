/*
 * Finds attached instruments through WMI queries over Win32_PnPEntity and records each match as a
 * DeviceSettings entry in one list that every discovery method appends to. Each USB, serial,
 * optical or Bluetooth method builds a query and filters entities by substrings of DeviceID or by
 * lookups in UsbInfoScan, SerialInfoScan or BluetoothInfoScan. It then fills keys such as ComPort,
 * VID, PID and SerNum and returns whether the shared list is non-empty. A derived device declares
 * its links in AddSupportedConnections, which the base constructor calls, and supplies
 * HardwareFamily and GetHardwareIdentifier, which several queries embed. Results are read back
 * with GetDeviceList or handed on by WriteDeviceInfo.
 */
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace DeviceScanBase
{
    public enum ConnectionType
    {
        Usb,
        Serial,
        Ethernet,
        Bluetooth,
        IRD,
        All
    }

    public enum ReadSource
    {
        Registry,
        SQLite
    }

    public enum WriteDestination
    {
        Registry,
        SQLite
    }
    public abstract partial class BaseDevice
    {
        /// <summary>
        /// Filled by the derived AddSupportedConnections; while it is null, SupportsConnectionType
        /// returns false for every type.
        /// </summary>
        protected ConnectionType[] connectionTypes;

        public abstract string Version { get; }
        /// <summary>
        /// Shared by every Discover method. Each appends matches and none clears it, so entries
        /// persist across calls and each method's true/false result reflects the whole list,
        /// including entries from earlier calls.
        /// </summary>
        protected List<DeviceSettings> accumulatedDeviceInfo = new List<DeviceSettings>();

        protected BaseDevice()
        {
            // The override runs from the base constructor before the derived constructor body, so
            // it can rely on derived field initializers but not on state set in that body.
            AddSupportedConnections();
        }
        protected abstract void AddSupportedConnections();


        public bool SupportsConnectionType(ConnectionType type)
        {
            if (connectionTypes == null)
            {
                return false;
            }
            return connectionTypes.Contains(type);
        }

        /// <summary>
        /// Keeps USB entities whose DeviceID contains the hardware identifier and also
        /// HardwareFamily followed by ModelNumber; for example, family "AB" and model 12 require
        /// "AB12" somewhere in the ID.
        /// </summary>
        public virtual bool DiscoverDeviceByUsb(int ModelNumber)
        {
            try
            {
                // The identifier is placed between % wildcards after the literal USB, so it may
                // appear anywhere in the ID.
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'USB%" + GetHardwareIdentifier() + "%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    if (ManagementObjectItem["DeviceID"].ToString().Contains(HardwareFamily + ModelNumber.ToString()))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();

                        deviceSettings["DevType"] = "5";                // USB
                        // A caption such as "USB Serial Device (COM4)" splits on the parentheses
                        // into "USB Serial Device " and "COM4", and index 1 is the port. A caption
                        // without parentheses throws here and the catch returns false.
                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                        deviceSettings["Model"] = ModelNumber.ToString();
                        // The doubled escape in source is one literal backslash in the pattern,
                        // and the unescaped dot accepts any separator. For
                        // "USB\VID_1A2B&PID_3C4D\XY_0042", group 1 is "1A2B", group 2 is "3C4D"
                        // and group 3 is "XY_0042". An ID that fails the pattern is not recorded.
                        Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                        if (ResultMatch.Success)
                        {
                            deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                            deviceSettings["ProdString"] = ResultMatch.Groups[3].ToString();
                            deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                            // The text after the first underscore of the instance part becomes the
                            // serial, "0042" in the example above. An instance part without an
                            // underscore throws, and the method returns false.
                            deviceSettings["SerNum"] = ResultMatch.Groups[3].ToString().Split('_')[1];

                            accumulatedDeviceInfo.Add(deviceSettings);
                        }
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);

            }
            catch
            {
                // Any WMI, parsing or indexing exception ends the scan with false; entries added
                // before the exception stay in the list.
                return false;
            }
        }


        /// <summary>
        /// Like DiscoverDeviceByUsb, but selects entities by the caller's VID/PID substring rather
        /// than by family and model, logs every candidate, and stores the caller's reported model
        /// as ProdString. SerNum is never set, so it keeps the empty default from DeviceSettings.
        /// </summary>
        public bool DiscoverPowerPadDeviceByUsb(int ModelNumber, string DeviceReportedModelNumber, string DeviceVidPid)
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'USB%" + GetHardwareIdentifier() + "%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    string DeviceId = ManagementObjectItem["DeviceID"].ToString();
                    Console.WriteLine($"Found DeviceId: {DeviceId} while looking for {HardwareFamily}{ModelNumber}");

                    if (DeviceId.Contains(DeviceVidPid))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();

                        deviceSettings["DevType"] = "5";                // USB
                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                        deviceSettings["Model"] = ModelNumber.ToString();

                        Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                        if (ResultMatch.Success)
                        {
                            deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                            deviceSettings["ProdString"] = DeviceReportedModelNumber;
                            deviceSettings["VID"] = ResultMatch.Groups[1].ToString();

                            accumulatedDeviceInfo.Add(deviceSettings);
                        }
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Filters on the caller's VID and PID instead of the hardware identifier; every unit found
        /// is tagged with modelId.
        /// </summary>
        public bool DiscoverDtrDeviceByUsb(string vid, string pid, int modelId)
        {
            // Every entity the query returns is recorded, with no further DeviceID check. With vid
            // "1A2B" and pid "3C4D", the pattern is 'USB%VID_1A2B&PID_3C4D%'.
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'USB%VID_" + vid + "&PID_" + pid + "%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    DeviceSettings deviceSettings = new DeviceSettings();

                    deviceSettings["DevType"] = "5";                // USB
                    deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                    deviceSettings["Model"] = modelId.ToString();
                    Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                    if (ResultMatch.Success)
                    {
                        deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                        deviceSettings["ProdString"] = ResultMatch.Groups[3].ToString();
                        deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                        deviceSettings["SerNum"] = ResultMatch.Groups[3].ToString().Split('_')[1];

                        accumulatedDeviceInfo.Add(deviceSettings);
                    }
                }

                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Records every USB entity that matches the hardware identifier and fits the VID/PID
        /// pattern, with no model filter. The COM port comes from UsbInfoScan.GetComPort for the
        /// caller's p_VID and p_PID, not from the entity, so all entries found in one call share
        /// one port.
        /// </summary>
        public virtual bool DiscoverElectroChemicalDeviceByUsb(int ModelNumberForOutput, string DeviceReportedModelNumber, string p_VID, string p_PID)
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'USB%" + GetHardwareIdentifier() + "%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                    if (ResultMatch.Success)
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();
                        deviceSettings["DevType"] = "5";                // USB
                        deviceSettings["ComPort"] = UsbInfoScan.GetComPort(p_VID, p_PID);
                        deviceSettings["Model"] = ModelNumberForOutput.ToString();
                        deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                        // The instance part is used whole as the serial and is appended to the
                        // product string; reported model "X1" and instance "0042" give "ZX
                        // X1-0042".
                        deviceSettings["ProdString"] = "ZX " + DeviceReportedModelNumber + "-" + ResultMatch.Groups[3].ToString();
                        deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                        deviceSettings["SerNum"] = ResultMatch.Groups[3].ToString();
                        accumulatedDeviceInfo.Add(deviceSettings);
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);

            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Keeps USB entities whose DeviceID contains the model number and a hyphen, and takes the
        /// serial from after the hyphen in the instance part.
        /// </summary>
        public virtual bool DiscoverDataLoggerDeviceByUsb(int ModelNumber, string DeviceReportedModelNumber)
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'USB%" + GetHardwareIdentifier() + "%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    // Matches the model number followed by the hyphen that comes before the serial
                    // number, e.g. "913-" in "DL913-05521".
                    if (ManagementObjectItem["DeviceID"].ToString().Contains(ModelNumber.ToString() + "-"))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();

                        deviceSettings["DevType"] = "5";                // USB
                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                        deviceSettings["Model"] = ModelNumber.ToString();
                        Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                        // A matched ID that lacks the VID/PID pattern is skipped.
                        if (!ResultMatch.Success) { continue; }
                        deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                        deviceSettings["ProdString"] = ResultMatch.Groups[3].ToString();
                        deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                        // Splits the instance part on '-', so "DL913-05521" yields "05521".
                        // Without a hyphen, index 1 throws and the method returns false.
                        deviceSettings["SerNum"] = ResultMatch.Groups[3].ToString().Split('-')[1];

                        accumulatedDeviceInfo.Add(deviceSettings);
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Scans FTDI-enumerated entities, keeps those whose DeviceID contains the hardware
        /// identifier, and gets the serial number from the FTDI driver by matching the COM port
        /// instead of parsing the ID.
        /// </summary>
        public virtual bool DiscoverDeviceBySerial()
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'FTDI%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    if (ManagementObjectItem["DeviceID"].ToString().Contains(GetHardwareIdentifier()))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();

                        if (ManagementObjectItem["DeviceID"].ToString().StartsWith("FTDI"))
                        {
                            deviceSettings["DevType"] = "2";        // Serial FTDI
                        }

                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];


                        deviceSettings["Model"] = "232";    // It's always a 232 until we have a non-232 device...

                        // VID_0403+PID_6001+AR0IIHZW gives VID "0403" and PID "6001", in hex as
                        // written.
                        Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)");

                        // This match has no Success check, so a failed match leaves both PID and
                        // VID as empty strings.
                        deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                        deviceSettings["ProdString"] = ManagementObjectItem["Name"].ToString();

                        deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                        // Empty when no FTDI device reports this COM port.
                        deviceSettings["SerNum"] = SerialInfoScan.GetFtdiSerialNumber(deviceSettings["ComPort"]);

                        accumulatedDeviceInfo.Add(deviceSettings);
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Same scan as the parameterless overload, except that the FTDI description for the port
        /// must contain ModelId as text, and that description, rather than the WMI name, becomes
        /// ProdString. Candidates and lookups are logged to the console.
        /// </summary>
        public virtual bool DiscoverDeviceBySerial(int ModelId)
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like 'FTDI%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    Console.WriteLine("Found Serial Device: " + ManagementObjectItem["DeviceID"].ToString());
                    Console.WriteLine("Looking for identifier: " + GetHardwareIdentifier());
                    if (ManagementObjectItem["DeviceID"].ToString().Contains(GetHardwareIdentifier()))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();

                        if (ManagementObjectItem["DeviceID"].ToString().StartsWith("FTDI"))
                        {
                            deviceSettings["DevType"] = "2";        // Serial FTDI
                        }

                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                        string ftdiDescription = SerialInfoScan.GetFtdiDescription(deviceSettings["ComPort"]);
                        Console.WriteLine("FTDI Description found: " + ftdiDescription);
                        Console.WriteLine($"ModelId to match: {ModelId}");
                        // Check for the model Id in the FTDI Description if scanning for EZ232
                        if (ftdiDescription.Contains(ModelId.ToString()))
                        {
                            // This is a substring test, so ModelId 23 also matches a description
                            // containing "232". The empty description returned when no FTDI device
                            // has this port never contains a model id.
                            deviceSettings["Model"] = ModelId.ToString();    // Show the model from the device that matches Id

                            // VID_0403+PID_6001+AR0IIHZW
                            Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)");

                            deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                            deviceSettings["ProdString"] = ftdiDescription;

                            deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                            deviceSettings["SerNum"] = SerialInfoScan.GetFtdiSerialNumber(deviceSettings["ComPort"]);

                            accumulatedDeviceInfo.Add(deviceSettings);
                        }
                    }

                }

                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The base returns no identifier. A derived device overrides this to supply the text that
        /// the USB, serial and optical scans search DeviceIDs for.
        /// </summary>
        public virtual string GetHardwareIdentifier()
        {
            return string.Empty;
        }

        /// <summary>
        /// The base version reports nothing found and leaves the shared list untouched.
        /// </summary>
        public virtual bool DiscoverDeviceByEthernet()
        {
            return false;
        }

        /// <summary>
        /// Looks for entities with the fixed VID anywhere in DeviceID that also contain the
        /// hardware identifier. It records the parsed VID, PID and serial together with fixed
        /// values for BpsRate, Facility, Format and Subsidiary.
        /// </summary>
        public virtual bool DiscoverDeviceByOpticalSerial()     // Assumes a USB-to-Optical Serial Cable with Serial and VID
        {
            try
            {
                ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity where DeviceID like '%VID_10C4%'");

                foreach (ManagementObject ManagementObjectItem in ManagementSearchObject.Get())
                {
                    if (ManagementObjectItem["DeviceID"].ToString().Contains(GetHardwareIdentifier()))
                    {
                        DeviceSettings deviceSettings = new DeviceSettings();
                        deviceSettings["DevType"] = "1";
                        deviceSettings["ComPort"] = ManagementObjectItem["Caption"].ToString().Split(new string[] { "(", ")" }, StringSplitOptions.RemoveEmptyEntries)[1];

                        deviceSettings["Model"] = "0";
                        Match ResultMatch = Regex.Match(ManagementObjectItem["DeviceID"].ToString(), "VID_([0-9A-Fa-f]+).PID_([0-9A-Fa-f]+)\\\\(.+)");
                        // A matching entity whose ID lacks the pattern is skipped.
                        if (!ResultMatch.Success) { continue; }

                        deviceSettings["PID"] = ResultMatch.Groups[2].ToString();
                        deviceSettings["ProdString"] = "ZX USB to Optical Serial Cable";
                        deviceSettings["VID"] = ResultMatch.Groups[1].ToString();
                        // The instance part is used whole as both SerNum and InstSerNum.
                        deviceSettings["SerNum"] = ResultMatch.Groups[3].ToString();
                        deviceSettings["InstSerNum"] = ResultMatch.Groups[3].ToString();
                        deviceSettings["Facility"] = "1";
                        deviceSettings["Format"] = "1";
                        deviceSettings["BpsRate"] = "115200";
                        deviceSettings["Subsidiary"] = "1";

                        accumulatedDeviceInfo.Add(deviceSettings);
                    }

                }
                return (accumulatedDeviceInfo.Count > 0);
            }
            catch
            {
                return false;
            }
        }

        // Data Logger Use Only

        public virtual bool DiscoverDeviceByBluetooth(string deviceReportedModelId, int deviceModelId)
        {
            // Enumerates entities of the same setup class GUID that UsbInfoScan uses and maps each
            // to its registry container ID. An entity is kept only when the Bluetooth device with
            // that container has a friendly name containing deviceReportedModelId. There is no
            // try/catch here, so registry exceptions rethrown by BluetoothInfoScan reach the
            // caller.
            ManagementObjectSearcher ManagementSearchObject = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE " +
       "ClassGuid = '{4d36e978-e325-11ce-bfc1-08002be10318}'");

            foreach (ManagementObject moPort in ManagementSearchObject.Get())
            {
                DeviceSettings deviceSettings = new DeviceSettings();

                // Opened for each port and read by both registry lookups below.
                RegistryKey baseReg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

                string containerId = BluetoothInfoScan.GetContainerId(baseReg, moPort);

                // Without a container ID, the friendly-name lookup has nothing to match, so the
                // port is skipped.
                if (containerId == null || containerId == "")
                    continue;

                // Null when Name has no "(COMn)" part; the entry is still recorded with that
                // value.
                string comPort = BluetoothInfoScan.GetDeviceComPort(moPort);

                string deviceFriendlyName = BluetoothInfoScan.GetDeviceFriendlyName(baseReg, containerId);

                if (deviceFriendlyName == null || !BluetoothInfoScan.DeviceModelIdMatches(deviceFriendlyName, deviceReportedModelId))
                    continue;


                deviceSettings["ComPort"] = comPort;
                deviceSettings["DevType"] = BluetoothInfoScan.BT_COMMUNICATION_TYPE;
                deviceSettings["Model"] = deviceModelId.ToString();
                // Only ComPort, DevType, Model and ProdString are set; VID, PID and SerNum keep
                // their defaults.
                deviceSettings["ProdString"] = deviceFriendlyName;

                accumulatedDeviceInfo.Add(deviceSettings);

            }
            if (accumulatedDeviceInfo.Count > 0)
                return true;

            return false;
        }

        public virtual bool DiscoverDeviceByIRD()
        {
            return false;
        }

        public void WriteDeviceInfo(WriteDestination destination)
        {
            // Passes the shared list to the overload that takes a list and a destination.
            WriteDeviceInfo(accumulatedDeviceInfo, destination);
        }

        public List<DeviceSettings> GetDeviceList()
        {
            // Returns the shared list itself, so callers see later additions and any change they
            // make alters the device's own list.
            return accumulatedDeviceInfo;
        }

        /// <summary>
        /// Collects each maximal run of decimal digits as an int, in order of appearance; other
        /// characters, '-' included, only end a run. "DL913-05521" gives [913, 5521], dropping the
        /// leading zero, and input without digits gives an empty array.
        /// </summary>
        protected int[] ExtractNumbers(string input)
        {
            List<int> numbers = new List<int>();

            int currentNumber = 0;
            bool isReadingNumber = false;

            foreach (char ch in input)
            {
                if (ch >= '0' && ch <= '9')
                {
                    isReadingNumber = true;
                    currentNumber = currentNumber * 10 + (ch - '0');
                }
                else if (isReadingNumber)
                {
                    numbers.Add(currentNumber);
                    currentNumber = 0;
                    isReadingNumber = false;
                }
            }

            // Add the last number if the string ends with a number
            if (isReadingNumber)
            {
                numbers.Add(currentNumber);
            }

            return numbers.ToArray();
        }

        /// <summary>
        /// In DiscoverDeviceByUsb this is joined with the model number to form the DeviceID filter.
        /// </summary>
        public abstract string HardwareFamily { get; }
    }
}
