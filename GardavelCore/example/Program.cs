/*
 * Runs each GardavelCore helper once and prints what it gives: database logging under a Warning
 * filter, an AES round trip, an MD5 hash and a checksum. It ends with a version check that blocks
 * on the task's Result.
 */
using System;
using System.IO;
using Gardavel.Core.Logging;
using Gardavel.Core.Security;
using Gardavel.Core.Validation;

namespace Gardavel.Core.Example
{
    /// <summary>
    /// A short tour of GardavelCore. The argument is the address of a versions.txt to check
    /// DeviceScan 0.1.5 against.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // The log database sits in the user's temp folder, so every run of the example uses
            // the same file.
            string database = Path.Combine(Path.GetTempPath(), "GardavelCoreExample.db");
            DatabaseLogger logger = DatabaseLogger.GetInstance(database, LogLevel.Warning);
            logger.Log(LogLevel.Debug, "Example", "Below the filter level, so not written");
            logger.Log(LogLevel.Warning, "Example", "Written to the database");
            logger.Log(LogLevel.Fatal, "Example", "Written to the database and to the event log");
            Console.WriteLine("Logged to " + database);

            string key = "Key12345";
            string encrypted = AesEncryption.DoEncryption("Insulation test passed", key);
            Console.WriteLine("Encrypted: " + encrypted);
            Console.WriteLine("Decrypted: " + AesEncryption.DoDecryption(encrypted, key));

            Console.WriteLine("MD5 of DeviceScan: " + Md5Calculator.Generate("DeviceScan"));
            Console.WriteLine("Checksum of Device, Scan: " + ValidationManager.ComputeChecksum(new[] { "Device", "Scan" }));

            // Needs a first argument; with none, args[0] throws IndexOutOfRangeException after the
            // output above has been printed.
            VersionManager.VersionsFileUrl = args[0];
            Console.WriteLine("A newer DeviceScan than 0.1.5 is listed: " + VersionManager.CheckVersion("DeviceScan", "0.1.5").Result);
        }
    }
}
