/*
 * Runs the built DeviceScan.exe against a device table file and a fresh home folder for each test,
 * then reads back through that home the registry keys the run wrote. The tests check the records
 * found for each transport, the defaults written on a first run, that later runs keep values
 * already set and that command-line arguments override them.
 */
using System.IO;
using System.Linq;
using Xunit;
using static DeviceScan.Tests.TestEnvironment;

namespace DeviceScan.Tests
{
    /// <summary>
    /// The built DeviceScan.exe, started from bin/ as a user starts it.
    /// </summary>
    public class DeviceScanProgramTests
    {
        private static readonly string[] ThreeInstruments =
        {
            @"USB\VID_2177&PID_4002\PEL104_00417 | USB Serial Device (COM3) | " + PortsClass,
            @"USB\VID_2177&PID_4002\DL913-05521 | USB Serial Device (COM4) | " + PortsClass,
            @"FTDI\VID_0403+PID_6001+AR0IIHZWA\0000 | USB Serial Port (COM7) | " + PortsClass + " | AR0IIHZW | US232R"
        };

        [Fact]
        public void ScanWritesEveryInstrumentFoundUnderHkcu()
        {
            string home = NewFolder();

            Assert.Equal(0, RunDeviceScan(home, WriteTable(ThreeInstruments)).ExitCode);

            Assert.Equal("3", ReadKey(home, "Devices")["NumFound"]);
            // Keying by ComPort also fails the test if two records share a port.
            var devices = DeviceKeys(home).Select(key => ReadKey(home, key)).ToDictionary(d => d["ComPort"]);
            // From USB\VID_2177&PID_4002\PEL104_00417 come VID 2177, PID 4002, the instance part
            // as ProdString, Model 104 before the underscore and SerNum 00417 after it.
            Assert.Equal(new[] { "5", "104", "2177", "4002", "00417", "PEL104_00417" },
                new[] { "DevType", "Model", "VID", "PID", "SerNum", "ProdString" }.Select(name => devices["COM3"][name]));
            // The data logger ID splits at a hyphen, so DL913-05521 gives Model 913 and SerNum
            // 05521.
            Assert.Equal(new[] { "5", "913", "05521" }, new[] { "DevType", "Model", "SerNum" }.Select(name => devices["COM4"][name]));
            // SerNum here is the table's D2XX serial number AR0IIHZW, not the AR0IIHZWA inside the
            // ID.
            Assert.Equal(new[] { "2", "232", "0403", "6001", "AR0IIHZW" },
                new[] { "DevType", "Model", "VID", "PID", "SerNum" }.Select(name => devices["COM7"][name]));
        }

        [Fact]
        public void MachineThatNeverHadBluetoothStillGetsItsInstrumentsWritten()
        {
            string home = NewFolder();
            // Windows gives every device a ContainerID, a USB instrument's port too; there is no BTHENUM key.
            string port = Path.Combine(home, "machine", "LocalMachine", "system", "currentcontrolset", "enum", "usb", "vid_2177&pid_4002", "pel104_00417");
            Directory.CreateDirectory(port);
            File.WriteAllText(Path.Combine(port, "values.xml"), "<values><value name=\"ContainerID\" type=\"string\">{6f1d8a43-2c5e-4b7a-9e3d-000000000417}</value></values>");

            Assert.Equal(0, RunDeviceScan(home, WriteTable(ThreeInstruments)).ExitCode);
            Assert.Equal("3", ReadKey(home, "Devices")["NumFound"]);
        }

        [Fact]
        public void FirstRunCreatesTheDefaultsAndLaterRunsKeepValuesAlreadyThere()
        {
            string home = NewFolder();
            string table = WriteTable(ThreeInstruments);

            RunDeviceScan(home, table);

            var settings = ReadKey(home, "Devices");
            // SearchMask 15 is 1 + 2 + 4 + 8, which sets every bit that the transport Theory below
            // tests.
            Assert.Equal(new[] { "15", "3", "--", "ALL" },
                new[] { "SearchMask", "NumFound", "CallingClassName", "CallingWindowName" }.Select(name => settings[name]));
            Assert.All(Enumerable.Range(0, 10), i => Assert.Equal("--", ReadKey(home, "User" + i)["Name"]));

            SetValue(home, "Devices", "CallingWindowName", "PEL");
            SetValue(home, "User3", "Name", "Ann");
            RunDeviceScan(home, table);

            Assert.Equal("PEL", ReadKey(home, "Devices")["CallingWindowName"]);
            // With CallingWindowName PEL kept from the registry, only the PEL104 row on COM3 is
            // found.
            Assert.Equal("1", ReadKey(home, "Devices")["NumFound"]);
            Assert.Equal("Ann", ReadKey(home, "User3")["Name"]);
        }

        [Fact]
        public void ArgumentsWinOverTheRegistry()
        {
            string home = NewFolder();

            RunDeviceScan(home, WriteTable(ThreeInstruments), "--CallingWindowName PEL");
            Assert.Equal("1", ReadKey(home, "Devices")["NumFound"]);
            Assert.Equal("104", ReadKey(home, "Device0")["Model"]);

            // Mask 0 with an empty table leaves the earlier NumFound and Device0 in place, as the
            // next two asserts check.
            RunDeviceScan(home, WriteTable(), "--SearchMask 0");
            Assert.Equal("1", ReadKey(home, "Devices")["NumFound"]);
            Assert.Equal(new[] { "device0" }, DeviceKeys(home));

            // --SearchMask with no value after it fails argument parsing, and the message is read
            // from the returned process's standard error.
            var failed = RunDeviceScan(home, WriteTable(), "--SearchMask");
            Assert.NotEqual(0, failed.ExitCode);
            Assert.Contains("There was an error while parsing the associated Arguments", failed.StandardError.ReadToEnd());
        }

        /// <summary>
        /// The sample table and machine registry in stubs/ hold USB instruments on COM3 and COM4,
        /// serial ones on COM7 and COM8 and a Bluetooth one on COM9; no plug-in uses Ethernet.
        /// </summary>
        [Theory]
        [InlineData(1, "COM3 COM4")]
        [InlineData(2, "COM7 COM8")]
        [InlineData(4, "COM9")]
        [InlineData(8, "")]
        public void EachSearchMaskBitSelectsItsOwnTransport(int searchMask, string comPorts)
        {
            string home = NewFolder();
            string stubs = Path.Combine(RepoRoot, "stubs");

            RunDeviceScan(home, Path.Combine(stubs, "devices.txt"), "--SearchMask " + searchMask, Path.Combine(stubs, "registry"));

            // Ports are sorted and joined with spaces, so mask 8, which finds nothing, expects the
            // empty string.
            Assert.Equal(comPorts, string.Join(" ", DeviceKeys(home).Select(key => ReadKey(home, key)["ComPort"]).OrderBy(port => port)));
        }

        [Fact]
        public void RescanFindingFewerInstrumentsLeavesOnlyTheNewDeviceKeys()
        {
            string home = NewFolder();
            RunDeviceScan(home, WriteTable(ThreeInstruments));

            RunDeviceScan(home, WriteTable(ThreeInstruments[2]));

            Assert.Equal("1", ReadKey(home, "Devices")["NumFound"]);
            // Device keys come back in lower case, so device0 here is the Device0 read below; the
            // earlier run's second and third device keys are gone.
            Assert.Equal(new[] { "device0" }, DeviceKeys(home));
            Assert.Equal("COM7", ReadKey(home, "Device0")["ComPort"]);
        }
    }
}
