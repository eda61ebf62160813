// Stand-in for WMI's System.Management, which Mono leaves unimplemented. It answers the
// Win32_PnPEntity queries DeviceScanBase sends from the attached-device table (DeviceTable.cs).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DeviceScanStubs;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// Evaluates "SELECT * FROM Win32_PnPEntity WHERE property LIKE|= 'value'" by WQL's rules:
        /// comparisons ignore case, and in LIKE % stands for any run of characters, _ for one.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match query = Regex.Match(queryString,
                @"^\s*SELECT\s+\*\s+FROM\s+Win32_PnPEntity\s+WHERE\s+(\w+)\s*(LIKE|=)\s*'([^']*)'\s*$",
                RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                // WMI runs any valid WQL query, but this stub throws NotSupportedException for
                // everything except this one Win32_PnPEntity shape.
                throw new NotSupportedException("Query not handled by the WMI stand-in: " + queryString);
            }

            string pattern = query.Groups[2].Value.Equals("=")
                ? Regex.Escape(query.Groups[3].Value)
                : string.Concat(query.Groups[3].Value.Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString())));
            Regex condition = new Regex("^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            ManagementObjectCollection found = new ManagementObjectCollection();
            foreach (AttachedDevice device in AttachedDevice.ReadTable())
            {
                ManagementObject entity = new ManagementObject(device);
                if (condition.IsMatch(entity[query.Groups[1].Value] as string))
                {
                    found.Add(entity);
                }
            }
            return found;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(AttachedDevice device)
        {
            properties["DeviceID"] = device.DeviceId;
            properties["PNPDeviceID"] = device.DeviceId;
            properties["Caption"] = device.Name;
            properties["Name"] = device.Name;
            properties["ClassGuid"] = device.ClassGuid;
        }

        public object this[string propertyName]
        {
            // An unlisted property name throws KeyNotFoundException here, where WMI throws
            // ManagementException.
            get { return properties[propertyName]; }
        }
    }
}
