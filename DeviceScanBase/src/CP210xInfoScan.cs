/*
 * Looks up the first present device in the Windows Ports setup class whose hardware IDs contain
 * both a given VID_ and PID_ token, and returns its bus-reported description.
 * GetBusReportedDescription walks the device information set by index, reusing one
 * SP_DEVINFO_DATA. It calls GetDevicePropertyString once for each device's hardware IDs and once
 * more for a matching device's description. The set is destroyed in a finally block whether or not
 * a match is found.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

/*
 * Overview of device property keys you can query via SetupDiGetDeviceProperty.
 * https://docs.microsoft.com/en-us/windows-hardware/drivers/install/of--device-property-keys
 * 
 * Get list of GUIDs and their corresponding device classes:
 * https://docs.microsoft.com/en-us/windows-hardware/drivers/install/system-defined-device-setup-classes-available-to-vendors
 * 
 * SetupDiGetClassDevs function
 * https://docs.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdigetclassdevsw
 * 
 * Enumerating Device Interfaces in a Class
 * https://docs.microsoft.com/en-us/windows-hardware/drivers/install/enumerating-device-interfaces-in-a-class
 * 
 * SetupDiGetDeviceProperty function
 * https://docs.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdigetdevicepropertyw
*/

namespace DeviceScanBase
{
    public class CP210xInfoScan
    {
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid ClassGuid, string Enumerator, IntPtr hwndParent, uint Flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, uint MemberIndex, ref SP_DEVINFO_DATA DeviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiGetDevicePropertyW(IntPtr DeviceInfoSet,
                                                             ref SP_DEVINFO_DATA DeviceInfoData,
                                                             ref DEVPROPKEY PropertyKey,
                                                             out uint PropertyType,
                                                             byte[] PropertyBuffer,
                                                             uint PropertyBufferSize,
                                                             out uint RequiredSize,
                                                             uint Flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        private struct DEVPROPKEY
        {
            public Guid fmtid;
            public uint pid;
        }

        private struct SP_DEVINFO_DATA
        {
            /// <summary>
            /// Must hold the marshalled size of this struct before enumeration, or
            /// SetupDiEnumDeviceInfo rejects the call.
            /// </summary>
            public uint cbSize;
            public Guid ClassGuid;
            public uint DevInst;
            public IntPtr Reserved;
        }

        private static string GetDevicePropertyString(IntPtr deviceInfo, ref SP_DEVINFO_DATA devInfoData, ref DEVPROPKEY key)
        {
            // 1024 bytes hold up to 512 UTF-16 characters; a longer property makes the call fail,
            // so the method returns null.
            byte[] propertyBuffer = new byte[1024];
            uint requiredSize, propertyType;

            if (SetupDiGetDevicePropertyW(deviceInfo,
                                          ref devInfoData,
                                          ref key,
                                          out propertyType,
                                          propertyBuffer,
                                          (uint)propertyBuffer.Length,
                                          out requiredSize,
                                          0))
            {
                // The whole buffer is decoded, so unused zero bytes become trailing NULs that
                // TrimEnd removes, while NULs separating entries of a multi-string property such
                // as the hardware IDs stay inside the result.
                return Encoding.Unicode.GetString(propertyBuffer).TrimEnd('\0');
            }
            else
            {
                return null;
            }
        }

        private static DEVPROPKEY DEVPKEY_Device_BusReportedDeviceDesc = new DEVPROPKEY
        {
            fmtid = new Guid("540B947E-8B40-45BC-A8A2-6A0B894CBDA2"),
            pid = 4
        };

        private static DEVPROPKEY DEVPKEY_Device_HardwareIds = new DEVPROPKEY
        {
            fmtid = new Guid("A45C254E-DF1C-4EFD-8020-67D146A850E0"),
            pid = 3
        };

        public static string GetBusReportedDescription(string vid, string pid)
        {
            var GUID_DEVCLASS_PORTS = new Guid("4d36e978-e325-11ce-bfc1-08002be10318");
            // Flag 0x00000002 is DIGCF_PRESENT, so only devices currently present in the Ports
            // class are included.
            IntPtr deviceInfo = SetupDiGetClassDevs(ref GUID_DEVCLASS_PORTS, null, IntPtr.Zero, 0x00000002);

            if (deviceInfo == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                SP_DEVINFO_DATA devInfoData = new SP_DEVINFO_DATA
                {
                    cbSize = (uint)Marshal.SizeOf(typeof(SP_DEVINFO_DATA))
                };

                uint index = 0;

                while (SetupDiEnumDeviceInfo(deviceInfo, index, ref devInfoData))
                {
                    // Advanced before any continue so skipped devices still move the walk forward;
                    // enumeration stops once no device exists at the index.
                    index++;

                    string hardwareIds = GetDevicePropertyString(deviceInfo, ref devInfoData, ref DEVPKEY_Device_HardwareIds);
                    if (string.IsNullOrEmpty(hardwareIds))
                    {
                        continue;
                    }

                    // Ordinal, case-sensitive substring test across all hardware IDs: vid "10C4"
                    // and pid "EA60" match "USB\VID_10C4&PID_EA60", and pid "EA6" would match too.
                    if (!hardwareIds.Contains($"VID_{vid}") || !hardwareIds.Contains($"PID_{pid}"))
                    {
                        continue;
                    }

                    try
                    {
                        // Returns for the first matching device even when its description is null;
                        // an exception here is swallowed and the walk continues with the next
                        // device.
                        return GetDevicePropertyString(deviceInfo, ref devInfoData, ref DEVPKEY_Device_BusReportedDeviceDesc);
                    }
                    catch { }
                }
            }
            finally
            {
                // Runs on every exit, including the early return above, so the set is released
                // once obtained.
                SetupDiDestroyDeviceInfoList(deviceInfo);
            }

            // Reached when no present port device matches.
            return null;
        }
    }
}
