/*
 * Stores a list of device records either as registry values under the current user or as rows of a
 * Devices table in an SQLite file in the working folder. In the registry, each entry of a record's
 * Settings becomes one value. In SQLite, each record gives one row holding its values for the
 * default DeviceSettings keys; the table is emptied and all rows are inserted in one transaction.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace DeviceScanBase
{
    public abstract partial class BaseDevice
    {
        /// <summary>
        /// Database file, in the working folder, that the SQLite destination writes.
        /// </summary>
        public const string SQLiteDatabaseFile = "DeviceScan.db";

        /// <summary>
        /// Registry: NumFound under HKCU\Software\MiriFen\USBIdent\Devices and one key Device{i}
        /// per record beside it, as DeviceScan writes them. SQLite: the table Devices, one TEXT
        /// column per DeviceSettings key, replaced by one row per record.
        /// </summary>
        public void WriteDeviceInfo(List<DeviceSettings> deviceInfo, WriteDestination destination)
        {
            // Any destination other than Registry takes the SQLite path below.
            if (destination == WriteDestination.Registry)
            {
                using (RegistryKey devicesKey = Registry.CurrentUser.CreateSubKey(@"Software\MiriFen\USBIdent\Devices"))
                {
                    devicesKey.SetValue("NumFound", deviceInfo.Count.ToString());
                }

                for (int i = 0; i < deviceInfo.Count; i++)
                {
                    using (RegistryKey deviceKey = Registry.CurrentUser.CreateSubKey(string.Format(@"Software\MiriFen\USBIdent\Device{0}", i)))
                    {
                        foreach (var setting in deviceInfo[i].Settings)
                        {
                            deviceKey.SetValue(setting.Key, setting.Value);
                        }
                    }
                }
                return;
            }

            // Columns come from a new DeviceSettings, so a key that only some records carry is not
            // stored.
            List<string> columns = new DeviceSettings().Settings.Keys.ToList();
            // For the keys DevType and ComPort this builds INSERT INTO Devices (DevType, ComPort)
            // VALUES ($DevType, $ComPort).
            string insert = $"INSERT INTO Devices ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select(c => "$" + c))})";
            using (var conn = new SQLiteConnection($"Data Source={SQLiteDatabaseFile}"))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // The DELETE makes each call replace the rows of the previous one, so writing
                    // the same list twice leaves one copy.
                    using (var command = new SQLiteCommand($"CREATE TABLE IF NOT EXISTS Devices ({string.Join(", ", columns.Select(c => c + " TEXT"))}); DELETE FROM Devices;", conn))
                    {
                        command.ExecuteNonQuery();
                    }

                    foreach (DeviceSettings device in deviceInfo)
                    {
                        using (var command = new SQLiteCommand(insert, conn))
                        {
                            foreach (string column in columns)
                            {
                                command.Parameters.AddWithValue("$" + column, device[column]);
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    // The DELETE and the inserts take effect only here; an exception before this
                    // disposes the transaction uncommitted, which rolls it back.
                    transaction.Commit();
                }
            }
        }
    }
}
