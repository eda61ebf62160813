/*
 * Drives BaseDevice's discovery paths through the device plug-ins. Each test writes an
 * attached-device table, some also pair Bluetooth ports in the registry, then scans with a family
 * filter and connection types and compares the records found. Records are the seven Fields joined
 * by spaces and sorted, so the dictionary's order does not matter. Every test here that writes
 * registry keys itself calls RequireOwnRegistry first, and one test checks a plug-in's
 * WriteDeviceInfo output in both the registry and SQLite.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;
using Gardavel.Core.Plugins;
using Gardavel.Device.Dtr;
using Microsoft.Win32;
using Xunit;
using static DeviceScan.Tests.TestEnvironment;

namespace DeviceScan.Tests
{
    /// <summary>
    /// Each discovery path of BaseDevice, reached through the plug-ins as DeviceScan joins them.
    /// </summary>
    public class DiscoveryTests
    {
        /// <summary>
        /// This order fixes the order of the words in each record string.
        /// </summary>
        private static readonly string[] Fields = { "DevType", "ComPort", "Model", "VID", "PID", "ProdString", "SerNum" };

        private static string Record(DeviceSettings device)
        {
            // An empty field still takes its slot, so a record with no SerNum ends in a space, as
            // in "5 COM3 8345 2177 1008 CA834x ".
            return string.Join(" ", Fields.Select(name => device[name]));
        }

        private static string[] Records(Dictionary<string, DeviceSettings> devices)
        {
            // Sorted as text, "2 COM12 ..." comes before "2 COM7 ...".
            return devices.Values.Select(Record).OrderBy(record => record).ToArray();
        }

        [Fact]
        public void UsbByFamilyAndModel()
        {
            var devices = Scan("ALL", WriteTable(
                @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device (COM3) | " + PortsClass,
                @"USB\VID_2177&PID_000C\DL10101_A1234 | USB Serial Device (COM4) | " + PortsClass,
                @"USB\VID_2177&PID_8511\DTR8511_B777 | USB Serial Device (COM5) | " + PortsClass,
                @"USB\VID_2177&PID_9999\PowerPad8331_P100 | USB Serial Device (COM6) | " + PortsClass), ConnectionType.Usb);

            // All four PIDs under VID 2177 are found. Model is the digits after the family letters
            // and SerNum is the part after the underscore, so PowerPad8331_P100 gives 8331 and
            // P100.
            Assert.Equal(new[]
            {
                "5 COM3 104 2177 4002 PEL104_00417 00417",
                "5 COM4 10101 2177 000C DL10101_A1234 A1234",
                "5 COM5 8511 2177 8511 DTR8511_B777 B777",
                "5 COM6 8331 2177 9999 PowerPad8331_P100 P100"
            }, Records(devices));
        }

        [Fact]
        public void DataLoggerUsb()
        {
            // The DL filter takes both the DL913- and the L411- IDs, and the hyphen splits the
            // model from the serial number.
            var devices = Scan("DL", WriteTable(
                @"USB\VID_2177&PID_4002\DL913-05521 | USB Serial Device (COM4) | " + PortsClass,
                @"USB\VID_2177&PID_4002\L411-00077 | USB Serial Device (COM5) | " + PortsClass), ConnectionType.Usb);

            Assert.Equal(new[]
            {
                "5 COM4 913 2177 4002 DL913-05521 05521",
                "5 COM5 411 2177 4002 L411-00077 00077"
            }, Records(devices));
        }

        [Fact]
        public void PowerPadUsbRecordsTheReportedModel()
        {
            var devices = Scan("PowerPad", WriteTable(
                @"USB\VID_2177&PID_1008\8343A0001 | USB Serial Device (COM3) | " + PortsClass,
                @"USB\VID_2177&PID_0021\VQL463_01 | USB Serial Device (COM4) | " + PortsClass), ConnectionType.Usb);

            // Model 8345 and ProdString CA834x do not appear in the ID 8343A0001, and SerNum stays
            // empty for both units.
            Assert.Equal(new[]
            {
                "5 COM3 8345 2177 1008 CA834x ",
                "5 COM4 463 2177 0021 VQL 463 "
            }, Records(devices));
        }

        [Fact]
        public void Dtr8510FindsItsUnitsByVidAndPid()
        {
            var devices = Scan("DTR", WriteTable(
                @"USB\VID_10C4&PID_EA60\DTR8510_C42 | CP210x USB to UART Bridge (COM11) | " + PortsClass,
                @"USB\VID_10C4&PID_EA60\DTR8510_C43 | CP210x USB to UART Bridge (COM14) | " + PortsClass), ConnectionType.Usb);

            // Both units share VID 10C4 and PID EA60, and the instance parts DTR8510_C42 and
            // DTR8510_C43 give their SerNums.
            Assert.Equal(new[]
            {
                "5 COM11 8510 10C4 EA60 DTR8510_C42 C42",
                "5 COM14 8510 10C4 EA60 DTR8510_C43 C43"
            }, Records(devices));
        }

        [Fact]
        public void WriteDeviceInfoWritesTheRegistryAndSQLite()
        {
            RequireOwnRegistry();
            Environment.SetEnvironmentVariable("DEVICESCAN_DEVICE_TABLE", WriteTable(
                @"USB\VID_10C4&PID_EA60\DTR8510_C42 | CP210x USB to UART Bridge (COM11) | " + PortsClass));
            DTR8510 dtr = new DTR8510();
            Assert.True(((IUsbDevice)dtr).DiscoverDevice());

            dtr.WriteDeviceInfo(WriteDestination.Registry);

            using (RegistryKey devices = Registry.CurrentUser.OpenSubKey(@"Software\MiriFen\USBIdent\Devices"))
            using (RegistryKey device0 = Registry.CurrentUser.OpenSubKey(@"Software\MiriFen\USBIdent\Device0"))
            {
                Assert.Equal("1", devices.GetValue("NumFound"));
                // Device0 must hold the same seven values as the first record in the plug-in's
                // list.
                Assert.Equal(Record(dtr.GetDeviceList()[0]), string.Join(" ", Fields.Select(name => device0.GetValue(name))));
            }

            // The database file name is relative, so a fresh working folder gives a fresh
            // database.
            Environment.CurrentDirectory = NewFolder();
            dtr.WriteDeviceInfo(WriteDestination.SQLite);
            // The second write must replace the first rather than add to it, so one row is
            // expected.
            dtr.WriteDeviceInfo(WriteDestination.SQLite);

            using (var conn = new SQLiteConnection("Data Source=" + BaseDevice.SQLiteDatabaseFile))
            using (var command = new SQLiteCommand("SELECT DevType, ComPort, Model, VID, PID, ProdString, SerNum FROM Devices", conn))
            {
                conn.Open();
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Every column is TEXT, so GetString can read each of the seven.
                        rows.Add(string.Join(" ", Enumerable.Range(0, Fields.Length).Select(reader.GetString)));
                    }
                }
                Assert.Equal(new[] { "5 COM11 8510 10C4 EA60 DTR8510_C42 C42" }, rows);
            }
        }

        [Fact]
        public void FtdiSerial()
        {
            var devices = Scan("MEG", WriteTable(
                @"FTDI\VID_0403+PID_6001+AR0IIHZWA\0000 | USB Serial Port (COM7) | " + PortsClass + " | AR0IIHZW | US232R",
                @"FTDI\VID_0403+PID_6001+FT4XYZ12A\0000 | USB Serial Port (COM12) | " + PortsClass + " | FT4XYZ12 | US232R"), ConnectionType.Serial);

            // D2XX rows give DevType 2, Model 232, VID 0403, PID 6001, the port's name as
            // ProdString and the D2XX serial number as SerNum.
            Assert.Equal(new[]
            {
                "2 COM12 232 0403 6001 USB Serial Port (COM12) FT4XYZ12",
                "2 COM7 232 0403 6001 USB Serial Port (COM7) AR0IIHZW"
            }, Records(devices));
        }

        [Fact]
        public void FtdiSerialByModelKeepsOnlyPortsWhoseDescriptionHoldsTheModel()
        {
            // Every lookup opens the FTDI devices in turn; one left open could not be opened again.
            var devices = Scan("DL PowerPad", WriteTable(
                @"FTDI\VID_0403+PID_6001+PP8336A\0000 | USB Serial Port (COM7) | " + PortsClass + " | PP8336 | PowerPad 8336",
                @"FTDI\VID_0403+PID_6001+L452XA\0000 | USB Serial Port (COM8) | " + PortsClass + " | L452X | L452 logger",
                @"FTDI\VID_0403+PID_6001+AR0IIHZWA\0000 | USB Serial Port (COM9) | " + PortsClass + " | AR0IIHZW | US232R"), ConnectionType.Serial);

            // The US232R port is left out. The two ports kept take their ProdString from the D2XX
            // description and their Model from the digits in it.
            Assert.Equal(new[]
            {
                "2 COM7 8336 0403 6001 PowerPad 8336 PP8336",
                "2 COM8 452 0403 6001 L452 logger L452X"
            }, Records(devices));
        }

        [Fact]
        public void OpticalSerialRecordsItsLineSettings()
        {
            // These rows have the same VID and PID as the DTR8510 units, but they are scanned as
            // Serial with the MEG filter.
            var devices = Scan("MEG", WriteTable(
                @"USB\VID_10C4&PID_EA60\0001 | Silicon Labs CP210x USB to UART Bridge (COM8) | " + PortsClass,
                @"USB\VID_10C4&PID_EA60\0002 | Silicon Labs CP210x USB to UART Bridge (COM13) | " + PortsClass), ConnectionType.Serial);

            // ProdString is a fixed cable name that is not in the table, Model is 0 and SerNum is
            // the ID's instance part.
            Assert.Equal(new[]
            {
                "1 COM13 0 10C4 EA60 ZX USB to Optical Serial Cable 0002",
                "1 COM8 0 10C4 EA60 ZX USB to Optical Serial Cable 0001"
            }, Records(devices));
            // InstSerNum repeats SerNum, and the four line settings are the same for each cable.
            Assert.All(devices.Values, device => Assert.Equal(new[] { device["SerNum"], "1", "1", "115200", "1" },
                new[] { "InstSerNum", "Facility", "Format", "BpsRate", "Subsidiary" }.Select(name => device[name])));
        }

        /// <summary>
        /// Pairs a Bluetooth COM port with a device of the given friendly name through a shared
        /// ContainerID in HKLM, and returns the port's table row.
        /// </summary>
        private static string PairBluetooth(string comPort, string friendlyName, string address)
        {
            // The ID ends in the address, so 00A0961B2C3D gives ...&0&00A0961B2C3D_C00000000.
            string port = @"BTHENUM\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0002\7&2A6D1C3F&0&" + address + "_C00000000";
            // Each call makes a new GUID, so two pairings never share a ContainerID and cannot be
            // matched to each other's device.
            string containerId = Guid.NewGuid().ToString("B");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\" + port))
            {
                key.SetValue("ContainerID", containerId);
            }
            // The paired device's key holds the same ContainerID plus the FriendlyName that the
            // record's model and ProdString come from.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\BTHENUM\Dev_" + address + @"\8&1B2C3D4E&0&BluetoothDevice_" + address))
            {
                key.SetValue("ContainerID", containerId);
                key.SetValue("FriendlyName", friendlyName);
            }
            return port + " | Standard Serial over Bluetooth link (" + comPort + ") | " + PortsClass;
        }

        [Fact]
        public void BluetoothJoinsPortAndPairedDeviceByContainerId()
        {
            RequireOwnRegistry();
            var devices = Scan("ALL", WriteTable(
                PairBluetooth("COM9", "GTC 6416", "00A0961B2C3D"),
                PairBluetooth("COM10", "F407 PowerPad", "00A0961B2C3E")), ConnectionType.Bluetooth);

            // Model is the digits in the friendly name, 6416 from GTC 6416 and 407 from F407
            // PowerPad; VID and PID are 0 and SerNum is empty.
            Assert.Equal(new[]
            {
                "3 COM10 407 0 0 F407 PowerPad ",
                "3 COM9 6416 0 0 GTC 6416 "
            }, Records(devices));
        }

        [Fact]
        public void EveryBluetoothPluginDeclaresBluetooth()
        {
            var bluetooth = new InterfacePlugin<IBluetoothDevice>();
            PluginLoader loader = new PluginLoader(AppDomain.CurrentDomain.BaseDirectory, "*.dll");
            loader.AddInterface(bluetooth);
            loader.LoadPlugins();

            // Checking that Pel102 is present keeps the next assertion from passing when no
            // plug-in loads at all.
            Assert.Contains("Gardavel.Device.Pel.Pel102", bluetooth.GetKeys());
            Assert.Empty(bluetooth.GetKeys().Where(key => !((BaseDevice)bluetooth[key]).SupportsConnectionType(ConnectionType.Bluetooth)));
        }

        [Fact]
        public void FamilyFilterTakesAFamilyNameOrAll()
        {
            string table = WriteTable(
                @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device (COM3) | " + PortsClass,
                @"USB\VID_2177&PID_4002\DL913-05521 | USB Serial Device (COM4) | " + PortsClass);

            // Scan keys its result by COM port, and the GTC filter matches neither row.
            Assert.Equal(new[] { "COM3" }, Scan("PEL", table, ConnectionType.Usb).Keys);
            Assert.Equal(new[] { "COM3", "COM4" }, Scan("ALL", table, ConnectionType.Usb).Keys.OrderBy(port => port));
            Assert.Empty(Scan("GTC", table, ConnectionType.Usb));
        }

        [Fact]
        public void FirstInstrumentSeenForAComPortWinsInTheOrderBluetoothUsbSerial()
        {
            RequireOwnRegistry();
            var devices = Scan("ALL", WriteTable(
                @"FTDI\VID_0403+PID_6001+AR0IIHZWA\0000 | USB Serial Port (COM21) | " + PortsClass + " | AR0IIHZW | US232R",
                @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device (COM21) | " + PortsClass,
                @"USB\VID_2177&PID_4002\PEL105_00418 | USB Serial Device (COM20) | " + PortsClass,
                PairBluetooth("COM20", "GTC 6417", "00A0961B2C40")),
                ConnectionType.Serial, ConnectionType.Usb, ConnectionType.Bluetooth);

            // DevType 3 belongs to the Bluetooth records and 5 to the USB ones, as in the tests
            // above. On COM20 the Bluetooth record beats the USB one, and on COM21 the USB record
            // beats the D2XX serial one.
            Assert.Equal("3", devices["COM20"]["DevType"]);
            Assert.Equal("5", devices["COM21"]["DevType"]);
        }

        [Fact]
        public void ErrorPathsSkipOrEndAScan()
        {
            // Each case below is scanned on its own. In the first case, the skipped ID
            // USB\VID_2177&PID_4002&PEL104 joins PEL104 with & instead of \, so no instance part
            // follows VID and PID.
            RequireOwnRegistry();
            // An ID with no instance part after VID/PID is skipped; the others are still found.
            Assert.Equal(new[] { "COM3" }, Scan("PEL", WriteTable(
                @"USB\VID_2177&PID_4002&PEL104 | USB Serial Device (COM5) | " + PortsClass,
                @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device (COM3) | " + PortsClass), ConnectionType.Usb).Keys);

            // A data logger ID without a hyphen after its model number is not that model's.
            Assert.Empty(Scan("DL", WriteTable(
                @"USB\VID_2177&PID_4002\DL913_05521 | USB Serial Device (COM4) | " + PortsClass), ConnectionType.Usb));

            // A caption with no COM port ends the scan.
            Assert.Empty(Scan("PEL", WriteTable(
                @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device | " + PortsClass), ConnectionType.Usb));

            // A Bluetooth port with no ContainerID, or paired with a device of another model, is skipped.
            Assert.Empty(Scan("GTC", WriteTable(
                @"BTHENUM\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0000\7&0&0&000000000000_00000000 | Standard Serial over Bluetooth link (COM30) | " + PortsClass,
                PairBluetooth("COM31", "Other meter 9999", "00A0961B2C41")), ConnectionType.Bluetooth));
        }
    }
}
