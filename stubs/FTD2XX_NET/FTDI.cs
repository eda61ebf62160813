// Stand-in for FTDI's D2XX driver wrapper, FTD2XX_NET, which no registry serves and whose driver
// is not on this machine. Its devices are the rows of the attached-device table (DeviceTable.cs)
// that carry a D2XX serial number.
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceScanStubs;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        private AttachedDevice openDevice;

        /// <summary>
        /// Serial numbers of the devices that an FTDI object has opened and not closed: a device
        /// is open to one handle at a time.
        /// </summary>
        private static readonly HashSet<string> heldDevices = new HashSet<string>();

        private static AttachedDevice[] FtdiDevices()
        {
            return AttachedDevice.ReadTable().Where(d => d.FtdiSerialNumber.Length > 0).ToArray();
        }

        public FT_STATUS GetNumberOfDevices(ref UInt32 devcount)
        {
            devcount = (UInt32)FtdiDevices().Length;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Fills the caller's array, as far as it reaches, with one node per attached device.
        /// </summary>
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            AttachedDevice[] devices = FtdiDevices();
            for (int i = 0; i < devicelist.Length && i < devices.Length; i++)
            {
                devicelist[i] = new FT_DEVICE_INFO_NODE { SerialNumber = devices[i].FtdiSerialNumber, Description = devices[i].FtdiDescription };
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            openDevice = FtdiDevices().FirstOrDefault(d => d.FtdiSerialNumber == serialnumber);
            if (openDevice == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            }
            if (!heldDevices.Add(serialnumber))
            {
                openDevice = null;
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// The COM port of the device opened last, e.g. "COM3".
        /// </summary>
        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = openDevice == null ? string.Empty : openDevice.ComPort;
            return openDevice == null ? FT_STATUS.FT_DEVICE_NOT_FOUND : FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (openDevice != null)
            {
                heldDevices.Remove(openDevice.FtdiSerialNumber);
            }
            openDevice = null;
            return FT_STATUS.FT_OK;
        }
    }
}
