using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DeviceScan;
using DeviceScanBase;
using Xunit;

// The tests share the process's working folder, environment and registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceScan.Tests
{
    /// <summary>
    /// Runs DeviceScan as a user would, or its parts in this process, on attached-device tables
    /// the tests write. Rows: DeviceID | name | class GUID | D2XX serial number | D2XX description.
    /// </summary>
    internal static class TestEnvironment
    {
        public const string PortsClass = "{4d36e978-e325-11ce-bfc1-08002be10318}";

        public static readonly string RepoRoot = FindRepoRoot(AppDomain.CurrentDomain.BaseDirectory);

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DeviceScanTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string WriteTable(params string[] rows)
        {
            string path = Path.Combine(NewFolder(), "devices.txt");
            File.WriteAllLines(path, rows);
            return path;
        }

        /// <summary>
        /// In-process scans and registry writes go to this process's HOME and MONO_REGISTRY_PATH,
        /// which the README's test command points at folders of the tests' own.
        /// </summary>
        public static void RequireOwnRegistry()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")), "Run the tests with the README's command.");
        }

        /// <summary>
        /// Joins the plug-ins as DeviceScan's Main does, loading the DLLs from the working folder.
        /// </summary>
        public static Dictionary<string, DeviceSettings> Scan(string family, string table, params ConnectionType[] types)
        {
            Environment.SetEnvironmentVariable("DEVICESCAN_DEVICE_TABLE", table);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            DeviceScanApplication app = new DeviceScanApplication();
            foreach (ConnectionType type in types)
            {
                app.AddInterface(type);
            }
            app.LoadPlugins();
            return app.FindDevices(family);
        }

        /// <summary>
        /// Starts bin/DeviceScan.exe under Mono from bin/, with its own HOME.
        /// </summary>
        public static Process RunDeviceScan(string home, string table, string arguments = "", string machineRegistry = null)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "DeviceScan.exe " + arguments)
            {
                WorkingDirectory = Path.Combine(RepoRoot, "bin"),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = machineRegistry ?? Path.Combine(home, "machine");
            start.EnvironmentVariables["DEVICESCAN_DEVICE_TABLE"] = table;
            Process process = Process.Start(start);
            process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000), "DeviceScan did not end");
            return process;
        }

        /// <summary>
        /// Values of HKCU\Software\MiriFen\USBIdent\{key} as Mono keeps them under home; null
        /// when the key does not exist.
        /// </summary>
        public static Dictionary<string, string> ReadKey(string home, string key)
        {
            string file = UserValuesFile(home, key);
            if (!File.Exists(file))
            {
                return null;
            }
            return XDocument.Load(file).Root.Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
        }

        public static void SetValue(string home, string key, string name, string value)
        {
            string file = UserValuesFile(home, key);
            XDocument values = XDocument.Load(file);
            values.Root.Elements("value").Single(v => (string)v.Attribute("name") == name).Value = value;
            values.Save(file);
        }

        public static string[] DeviceKeys(string home)
        {
            return Directory.GetDirectories(Path.GetDirectoryName(UserValuesFile(home, "")))
                .Select(Path.GetFileName).Where(name => name.StartsWith("device") && name != "devices").OrderBy(name => name).ToArray();
        }

        private static string UserValuesFile(string home, string key)
        {
            return Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "mirifen", "usbident", key.ToLowerInvariant(), "values.xml");
        }

        private static string FindRepoRoot(string folder)
        {
            while (!File.Exists(Path.Combine(folder, "DeviceScan.sln")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return folder;
        }
    }
}
