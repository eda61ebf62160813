/*
 * Looks up present devices of one setup class through SetupAPI and the configuration manager,
 * matching them by VID and PID substrings in their hardware ID. GetComPort opens the matched
 * device's hardware registry key and reads PortName. GetPropertyFromDevNode reads a property such
 * as the friendly name from the matched device node. Both build a device information set, walk it
 * by index until enumeration fails, stop at the first match, and destroy the set in finally.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DeviceScanBase
{

    public static class UsbInfoScan
    {
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(
            ref Guid ClassGuid,
            string Enumerator,
            IntPtr hwndParent,
            int Flags);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(
            IntPtr DeviceInfoSet,
            uint MemberIndex,
            ref SP_DEVINFO_DATA DeviceInfoData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceRegistryProperty", SetLastError = true)]
        private static extern bool SetupDiGetDeviceRegistryProperty(
            IntPtr DeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            uint Property,
            out uint PropertyRegDataType,
            byte[] PropertyBuffer,
            uint PropertyBufferSize,
            out uint RequiredSize);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", SetLastError = true)]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// Scope, key type and access passed to SetupDiOpenDevRegKey, so the global hardware key of
        /// the device is opened for reading.
        /// </summary>
        private const uint DICS_FLAG_GLOBAL = 0x00000001;
        private const uint DIREG_DEV = 0x00000001;
        /// <summary>
        /// Asks SetupDiGetDeviceRegistryProperty for the device's hardware ID list.
        /// </summary>
        private const uint SPDRP_HARDWAREID = 0x00000001;
        private const uint KEY_READ = 0x20019;

        // Define the property keys
        public struct DevicePropertyKey
        {
            /// <summary>
            /// A format GUID plus a property id, laid out like the native DEVPROPKEY so it can be
            /// passed by ref to CM_Get_DevNode_Property.
            /// </summary>
            public Guid fmtid;
            public uint pid;
        }

        public static readonly DevicePropertyKey DEVPKEY_FriendlyName = new DevicePropertyKey
        {
            fmtid = new Guid("A45C254E-DF1C-4EFD-8020-67D146A850E0"), // DEVPKEY_NAME "friendly name"
            pid = 14 // Property ID for friendly name
        };
        public static readonly DevicePropertyKey DEVPKEY_Manufacturer = new DevicePropertyKey
        {
            fmtid = new Guid("A45C254E-DF1C-4EFD-8020-67D146A850E0"),
            pid = 13 // Property ID for manufacturer
        };
        public static readonly DevicePropertyKey DEVPKEY_BusReportedDeviceDesc = new DevicePropertyKey
        {
            fmtid = new Guid("540b947e-8b40-45bc-a8a2-6a0b894cbda2"),
            pid = 4 // Property ID for bus reported device description
        };


        /// <summary>
        /// Returns 0 on success; bufferSize holds the buffer's byte size going in and the bytes
        /// written coming out.
        /// </summary>
        [DllImport("CfgMgr32.dll", CharSet = CharSet.Unicode)]
        private static extern int CM_Get_DevNode_Property(
        uint devInst,
        ref DevicePropertyKey propertyKey,
        out uint propertyType,
        [Out] byte[] buffer,
        ref uint bufferSize,
        uint flags);

        // Define the SP_DEVINFO_DATA structure
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            /// <summary>
            /// Must be set to the marshalled size of this struct before the first
            /// SetupDiEnumDeviceInfo call, as SetupAPI requires.
            /// </summary>
            public int cbSize;
            public Guid ClassGuid;
            /// <summary>
            /// Device node handle that GetDeviceProperty passes to CM_Get_DevNode_Property.
            /// </summary>
            public uint DevInst;
            public IntPtr Reserved;
        }

        // Declare the CM_Get_Parent function
        [DllImport("CfgMgr32.dll", CharSet = CharSet.Unicode)]
        private static extern int CM_Get_Parent(
            out uint pdnDevInst,
            uint dnDevInst,
            uint ulFlags);


        [DllImport("setupapi.dll", EntryPoint = "SetupDiOpenDevRegKey", SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA devInfoData,
            uint scope,
            uint hwProfile,
            uint keyType,
            uint samDesired);

        /// <summary>
        /// Returns the property of the first present device whose hardware ID contains both
        /// "VID_"+vid and "PID_"+pid. Returns null if the set cannot be built or the read fails,
        /// and an empty string when no device matches. Matching is by substring, so vid "1A" also
        /// accepts "VID_1A2B".
        /// </summary>
        public static string GetPropertyFromDevNode(string vid, string pid, DevicePropertyKey propertyKey)
        {
            Guid classGuid = new Guid("4d36e978-e325-11ce-bfc1-08002be10318");
            IntPtr deviceInfoSet = SetupDiGetClassDevs(ref classGuid, null, IntPtr.Zero, 0x00000002); // DIGCF_PRESENT
            if (deviceInfoSet == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                SP_DEVINFO_DATA devInfoData = new SP_DEVINFO_DATA { cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA)) };
                uint index = 0;

                // Enumeration fails once index passes the last device, which ends the loop; index
                // is advanced first so every path moves on.
                while (SetupDiEnumDeviceInfo(deviceInfoSet, index, ref devInfoData))
                {
                    index++;
                    // Decoded with the default code page; the hardware ID multi-string keeps its
                    // inner NUL separators, so Contains searches every ID in the list.
                    string deviceIdStr = GetDeviceRegistryProperty(deviceInfoSet, ref devInfoData, SPDRP_HARDWAREID, false);

                    if (deviceIdStr != null && deviceIdStr.Contains("VID_" + vid) && deviceIdStr.Contains("PID_" + pid))
                    {
                        return GetDeviceProperty(devInfoData.DevInst, propertyKey);
                    }
                }

                return string.Empty;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
        }

        /// <summary>
        /// Returns the PortName value from the hardware key of the first matching device whose key
        /// opens. Returns null when no device qualifies, the set cannot be built, or the value is
        /// missing or not a string.
        /// </summary>
        public static string GetComPort(string vid, string pid)
        {
            Guid classGuid = new Guid("4d36e978-e325-11ce-bfc1-08002be10318");
            IntPtr deviceInfoSet = SetupDiGetClassDevs(ref classGuid, null, IntPtr.Zero, 0x00000002); // DIGCF_PRESENT
            if (deviceInfoSet == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                SP_DEVINFO_DATA devInfoData = new SP_DEVINFO_DATA { cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA)) };
                uint index = 0;

                while (SetupDiEnumDeviceInfo(deviceInfoSet, index, ref devInfoData))
                {
                    index++;
                    string deviceIdStr = GetDeviceRegistryProperty(deviceInfoSet, ref devInfoData, SPDRP_HARDWAREID, false);

                    if (deviceIdStr != null && deviceIdStr.Contains("VID_" + vid) && deviceIdStr.Contains("PID_" + pid))
                    {
                        // Open the device registry key
                        IntPtr hKey = SetupDiOpenDevRegKey(deviceInfoSet, ref devInfoData, DICS_FLAG_GLOBAL, 0, DIREG_DEV, KEY_READ);
                        if (hKey != IntPtr.Zero)
                        {
                            try
                            {
                                // The owning SafeRegistryHandle makes disposal of the RegistryKey
                                // close the native handle; a registry error here is swallowed and
                                // enumeration moves on to the next device.
                                using (RegistryKey registryKey = RegistryKey.FromHandle(new SafeRegistryHandle(hKey, true)))
                                {
                                    return registryKey.GetValue("PortName") as string;
                                }
                            }
                            catch
                            {
                                // Ignore registry access errors
                            }
                        }
                    }
                }

                return null;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
        }

        /// <summary>
        /// Reads into a fixed 4096-byte buffer; a failed call, including one whose property needs
        /// more room, or a zero size gives null. requiredSize counts bytes, so it bounds the
        /// decoded text, and trailing NULs are trimmed.
        /// </summary>
        private static string GetDeviceRegistryProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA devInfoData, uint property, bool isUnicode)
        {
            byte[] propertyBuffer = new byte[4096];
            uint propertyRegDataType;
            uint requiredSize;

            if (!SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref devInfoData, property, out propertyRegDataType, propertyBuffer, (uint)propertyBuffer.Length, out requiredSize) || requiredSize == 0)
            {
                return null;
            }

            return isUnicode ? Encoding.Unicode.GetString(propertyBuffer, 0, (int)requiredSize).TrimEnd('\0') : Encoding.Default.GetString(propertyBuffer, 0, (int)requiredSize).TrimEnd('\0');
        }

        /// <summary>
        /// Reads into 1024 bytes; any non-zero return, including one for a buffer too small, gives
        /// null. On success, buffersize holds the bytes written, which bounds the UTF-16 decode
        /// before trailing NULs are trimmed.
        /// </summary>
        private static string GetDeviceProperty(uint devInst, DevicePropertyKey key)
        {
            uint propertyType;
            uint buffersize = 1024;
            byte[] buffer = new byte[buffersize];

            if (CM_Get_DevNode_Property(devInst, ref key, out propertyType, buffer, ref buffersize, 0) != 0)
            {
                return null;
            }

            return Encoding.Unicode.GetString(buffer, 0, (int)buffersize).TrimEnd('\0');
        }
    }
}
