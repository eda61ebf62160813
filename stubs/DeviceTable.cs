// Stand-in support, not Windows code: the table of attached devices that the System.Management
// (WMI) and FTD2XX_NET (FTDI D2XX driver) stand-ins read in place of the machine's hardware.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DeviceScanStubs
{
    /// <summary>
    /// One row of the plain text file named by DEVICESCAN_DEVICE_TABLE, fields split by '|':
    /// DeviceID | name, e.g. "USB Serial Port (COM3)" | class GUID | D2XX serial number |
    /// D2XX description. The last two are given for FTDI devices only. Blank lines and lines
    /// starting with '#' are skipped; with no file, nothing is attached.
    /// </summary>
    internal class AttachedDevice
    {
        public const string TableVariable = "DEVICESCAN_DEVICE_TABLE";

        public string DeviceId;
        public string Name;
        public string ClassGuid;
        public string FtdiSerialNumber;
        public string FtdiDescription;

        /// <summary>
        /// The COM port in the device's name, "COM3" for "USB Serial Port (COM3)"; empty if none.
        /// </summary>
        public string ComPort
        {
            get { return Regex.Match(Name, @"\((COM\d+)\)", RegexOptions.IgnoreCase).Groups[1].Value; }
        }

        /// <summary>
        /// Read anew at each call, so a change to the file shows at the next query.
        /// </summary>
        public static List<AttachedDevice> ReadTable()
        {
            string path = Environment.GetEnvironmentVariable(TableVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<AttachedDevice>();
            }

            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                .Select(line => line.Split('|').Select(field => field.Trim()).ToArray())
                .Select(fields => new AttachedDevice
                {
                    DeviceId = fields[0],
                    Name = Field(fields, 1),
                    ClassGuid = Field(fields, 2),
                    FtdiSerialNumber = Field(fields, 3),
                    FtdiDescription = Field(fields, 4)
                })
                .ToList();
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : string.Empty;
        }
    }
}
