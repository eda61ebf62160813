/*
 * Tests the GardavelCore helpers one at a time: the database and event-log loggers, AES round
 * trips, MD5 and checksum values, enum descriptions, the version check against a local HTTP
 * server, and the plug-in loader. Logging tests first point the event log at a new folder, and
 * LoggedEntry reads entries back from its Application log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using DeviceScanBase.PluginInterfaces;
using Gardavel.Core.Logging;
using Gardavel.Core.Plugins;
using Gardavel.Core.Security;
using Gardavel.Core.Util;
using Gardavel.Core.Validation;
using Gardavel.Device.Pel;
using Xunit;
using static DeviceScan.Tests.TestEnvironment;

namespace DeviceScan.Tests
{
    public class GardavelCoreTests
    {
        private static EventLogEntry LoggedEntry(string message)
        {
            using (EventLog eventLog = new EventLog("Application"))
            {
                // Takes the latest matching entry; Last throws if no entry matches, which fails
                // the calling test.
                return eventLog.Entries.Cast<EventLogEntry>().Last(entry => entry.Message.Contains(message));
            }
        }

        private static void UseOwnEventLog()
        {
            // Each call uses a new folder, so entries from other tests or earlier runs are not in
            // the log read back.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + NewFolder());
        }

        [Fact]
        public void DatabaseLoggerWritesEntriesUpToItsFilterLevel()
        {
            UseOwnEventLog();
            string database = Path.Combine(NewFolder(), "logs", "log.db");
            Directory.CreateDirectory(Path.GetDirectoryName(database));
            // Pre-creates the Logs table with one earlier row, to check that the logger appends to
            // an existing database.
            using (var conn = new SQLiteConnection("Data Source=" + database))
            using (var command = new SQLiteCommand("CREATE TABLE Logs (Id INTEGER PRIMARY KEY AUTOINCREMENT, Timestamp DATETIME, Source TEXT, LogLevel TEXT, Message TEXT);"
                + "INSERT INTO Logs (Source, LogLevel, Message) VALUES ('Probe', 'Error', 'an earlier run')", conn))
            {
                conn.Open();
                command.ExecuteNonQuery();
            }
            Assert.Throws<ArgumentException>(() => DatabaseLogger.GetInstance(""));

            DatabaseLogger logger = DatabaseLogger.GetInstance(database, LogLevel.Warning);
            // Info is below the Warning filter, so no row is expected for it.
            logger.Log(LogLevel.Info, "Probe", "past the filter level");
            logger.Log(LogLevel.Warning, "Probe", "low battery");
            logger.Log(LogLevel.Fatal, "Probe", "probe lost");

            // A start keeps the logs of earlier runs.
            Assert.False(File.Exists(database + "_rollover.bak"));
            var rows = new List<string>();
            using (var conn = new SQLiteConnection("Data Source=" + database))
            using (var command = new SQLiteCommand("SELECT Source, LogLevel, Message FROM Logs ORDER BY Id", conn))
            {
                conn.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(reader.GetString(0) + "|" + reader.GetString(1) + "|" + reader.GetString(2));
                    }
                }
            }
            // Rows come back in insert order after the earlier run's row, and the Fatal entry also
            // reached the event log.
            Assert.Equal(new[] { "Probe|Error|an earlier run", "Probe|Warning|low battery", "Probe|Fatal|probe lost" }, rows);
            Assert.Equal("[Fatal] Probe: probe lost", LoggedEntry("probe lost").Message.Trim());
        }

        [Theory]
        [InlineData(LogLevel.Fatal, EventLogEntryType.Error)]
        [InlineData(LogLevel.Error, EventLogEntryType.Error)]
        [InlineData(LogLevel.Warning, EventLogEntryType.Warning)]
        [InlineData(LogLevel.Info, EventLogEntryType.Information)]
        public void EventViewerLoggerWritesTheEntryTypeOfEachLevel(LogLevel level, EventLogEntryType type)
        {
            UseOwnEventLog();

            EventViewerLogger.Log(level, "Clamp", "reading " + level);

            EventLogEntry entry = LoggedEntry("reading " + level);
            // Fatal and Error both map to the Error entry type, while Warning and Info map to
            // Warning and Information.
            Assert.Equal(type, entry.EntryType);
            Assert.Equal("[" + level + "] Clamp: reading " + level, entry.Message.Trim());
        }

        [Fact]
        public void AesEncryptionRoundTripsOnlyWithTheSameKey()
        {
            string encrypted = AesEncryption.DoEncryption("Insulation test passed", "Key12345");

            Assert.NotEqual("Insulation test passed", encrypted);
            Assert.Equal("Insulation test passed", AesEncryption.DoDecryption(encrypted, "Key12345"));
            string withOtherKey;
            // Another key may throw CryptographicException or give other text; either way the
            // plain text must not come back.
            try
            {
                withOtherKey = AesEncryption.DoDecryption(encrypted, "OtherKey");
            }
            catch (CryptographicException)
            {
                withOtherKey = null;
            }
            Assert.NotEqual("Insulation test passed", withOtherKey);
        }

        [Fact]
        public void Md5AndChecksumGiveKnownValues()
        {
            // The lower-case hex form of the MD5 of "abc".
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Calculator.Generate("abc"));
            // 0x61 ^ 'a' = 0x00; (0x00 << 1) ^ 'b' = 0x62; (0x62 << 2) keeps 0x88 in a byte, ^ 'c' = 0xEB.
            Assert.Equal((byte)0xEB, ValidationManager.ComputeChecksum(new[] { "ab", "c" }));
        }

        private enum Range
        {
            [Description("Low range")]
            Low,
            High
        }

        [Fact]
        public void GetDescriptionFallsBackToTheName()
        {
            // Low has a Description attribute and High has none, so High gives its name.
            Assert.Equal("Low range", Range.Low.GetDescription());
            Assert.Equal("High", Range.High.GetDescription());
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, and Stop releases it for the test to reuse.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task VersionManagerReportsOnlyANewerListedVersion()
        {
            int port = FreePort();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Every request gets the same versions body, whatever path it asks for, and the task
            // is not awaited.
            _ = Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context = server.GetContext();
                    // The ;notes after the DeviceScan version does not change the result, because
                    // 0.1.10 still compares equal to 0.1.10 below.
                    byte[] body = Encoding.UTF8.GetBytes("Logger=2.0.0\nDeviceScan=0.1.10;notes\n");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                VersionManager.VersionsFileUrl = "http://127.0.0.1:" + port + "/versions.txt";
                // Versions compare number by number, so 0.1.10 is newer than 0.1.9.
                Assert.True(await VersionManager.CheckVersion("DeviceScan", "0.1.9"));
                Assert.False(await VersionManager.CheckVersion("DeviceScan", "0.1.10"));
                Assert.False(await VersionManager.CheckVersion("DeviceScan", "0.1.11"));
                // A name missing from the file gives false, just as an equal or an older listed
                // version does.
                Assert.False(await VersionManager.CheckVersion("Analyzer", "0.0.1"));

                // No server listens on a fresh free port, so the failed request must give false
                // rather than throw.
                VersionManager.VersionsFileUrl = "http://127.0.0.1:" + FreePort() + "/versions.txt";
                Assert.False(await VersionManager.CheckVersion("DeviceScan", "0.1.5"));
            }
            finally
            {
                // Close stops the listener, which the background loop checks before each request.
                server.Close();
            }
        }

        [Fact]
        public void LoadPluginCountsTheInstancesItRegisters()
        {
            PluginLoader loader = new PluginLoader();
            InterfacePlugin<IUsbDevice> usb = new InterfacePlugin<IUsbDevice>();
            InterfacePlugin<IBluetoothDevice> bluetooth = new InterfacePlugin<IBluetoothDevice>();
            loader.AddInterface(usb);
            loader.AddInterface(bluetooth);
            string pel = typeof(Pel104).Assembly.Location;

            // The Pel assembly registers 12 instances across the two interfaces, 6 of them USB.
            Assert.Equal(12, loader.LoadPlugin(pel));
            Assert.Equal(6, usb.GetKeys().Count);
            Assert.IsType<Pel104>(usb["Gardavel.Device.Pel.Pel104"]);
            // Loading the same assembly again registers nothing.
            Assert.Equal(0, loader.LoadPlugin(pel));

            string notAnAssembly = Path.Combine(NewFolder(), "notes.dll");
            File.WriteAllText(notAnAssembly, "not an assembly");
            // A file that is not an assembly gives 0 rather than an exception.
            Assert.Equal(0, loader.LoadPlugin(notAnAssembly));
        }

        [Fact]
        public void AddPathCreatesAFolderThatDoesNotExistYet()
        {
            PluginLoader loader = new PluginLoader();
            string folder = Path.Combine(NewFolder(), "plugins", "more");

            // The folder two levels below a new one does not exist before AddPath.
            loader.AddPath(folder);

            Assert.True(Directory.Exists(folder));
            Assert.Contains(folder, loader.GetPaths());
        }
    }
}
