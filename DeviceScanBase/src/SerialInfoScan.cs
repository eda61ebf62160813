/*
 * Maps a COM port name to the serial number or description of the FTDI device behind it, using the
 * FTD2XX_NET wrapper. Both methods list the FTDI devices, open each by serial number, read its COM
 * port and close it. Each returns the requested field of the first device whose port equals the
 * given name. A failed status or no match yields an empty string, never null.
 */
using System;
using FTD2XX_NET;

namespace DeviceScanBase
{
    public static class SerialInfoScan
    {
        public static string GetFtdiSerialNumber(string comPort)
        {
            UInt32 nDevices = 0;
            FTDI.FT_STATUS status = FTDI.FT_STATUS.FT_OK;
            FTDI device = new FTDI();

            status = device.GetNumberOfDevices(ref nDevices);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                return string.Empty;
            }

            if (nDevices == 0)
            {
                return string.Empty;
            }

            FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[nDevices];

            status = device.GetDeviceList(ftdiDeviceList);

            if (status == FTDI.FT_STATUS.FT_OK)
            {
                for (uint i = 0; i < nDevices; i++)
                {
                    // A device that fails to open is skipped, and the search goes on.
                    status = device.OpenBySerialNumber(ftdiDeviceList[i].SerialNumber);

                    Console.WriteLine($"ftStatus: {status}");

                    if (status == FTDI.FT_STATUS.FT_OK)
                    {
                        string serialPort = "";
                        device.GetCOMPort(out serialPort);
                        // Exact, case-sensitive comparison, so "COM3" does not match "com3".
                        if (serialPort.Equals(comPort))
                        {
                            // Each opened device is closed before returning or moving on, so the
                            // single FTDI object can open the next one.
                            device.Close();
                            return ftdiDeviceList[i].SerialNumber;
                        }
                        device.Close();
                    }
                }
            }
            return string.Empty;
        }

        public static string GetFtdiDescription(string comPort)
        {
            UInt32 nDevices = 0;
            FTDI.FT_STATUS status = FTDI.FT_STATUS.FT_OK;
            FTDI device = new FTDI();

            status = device.GetNumberOfDevices(ref nDevices);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                return string.Empty;
            }

            if (nDevices == 0)
            {
                return string.Empty;
            }

            FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[nDevices];

            status = device.GetDeviceList(ftdiDeviceList);

            if (status == FTDI.FT_STATUS.FT_OK)
            {
                for (uint i = 0; i < nDevices; i++)
                {
                    // Same open, compare and close loop as GetFtdiSerialNumber, returning
                    // Description instead.
                    status = device.OpenBySerialNumber(ftdiDeviceList[i].SerialNumber);
                    if (status == FTDI.FT_STATUS.FT_OK)
                    {
                        string serialPort = "";
                        device.GetCOMPort(out serialPort);
                        if (serialPort.Equals(comPort))
                        {
                            device.Close();
                            return ftdiDeviceList[i].Description;
                        }
                        device.Close();
                    }
                }
            }
            return string.Empty;
        }
    }
}
