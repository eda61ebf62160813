/*
 * Writes log entries as rows in a SQLite database file whose path is passed in as connectionString
 * and used directly as a file path. GetInstance builds one shared logger on its first call. The
 * constructor creates the parent directory and the Logs table before any Log call. Each Log call
 * filters by level, inserts one row through a parameterized command from GetInsertCommand, then
 * rolls the file over to a backup once it reaches 2 GB. System and Fatal entries are also sent to
 * EventViewerLogger, and failures are reported there before an IOException is thrown.
 */
using Gardavel.Core.Util;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Gardavel.Core.Logging
{
    public class DatabaseLogger
    {
        /// <summary>
        /// Holds the shared logger; it is set on the first successful GetInstance call and nothing
        /// shown replaces it.
        /// </summary>
        private static DatabaseLogger pInstance = null;

        public static DatabaseLogger GetInstance(string connectionString, LogLevel logLevel = LogLevel.Info)
        {
            // The argument check runs on every call, including after the instance exists.
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));
            }
            // Only the first call's arguments take effect: GetInstance("a.db", LogLevel.Debug)
            // followed by GetInstance("b.db", LogLevel.Trace) returns the logger that writes to
            // a.db at Debug.
            if (pInstance == null)
            {
                pInstance = new DatabaseLogger(connectionString, logLevel);
            }
            return pInstance;
        }

        /// <summary>
        /// Holds a bare file path: Log wraps it as "Data Source=…", while File and FileInfo calls
        /// use it unchanged.
        /// </summary>
        private string ConnectionString { get; set; }
        /// <summary>
        /// Highest level that gets stored; with the default Info, System through Info are kept and
        /// Debug and Trace are dropped.
        /// </summary>
        private LogLevel LogFilterLevel { get; set; }

        private DatabaseLogger(string connectionString, LogLevel level)
        {
            ConnectionString = connectionString;
            this.LogFilterLevel = level;
            //SQLite cannot create a database if the directory does not exist, so we ensure that we create it first.
            var directory = Path.GetDirectoryName(connectionString);
            // A bare file name such as "log.db" has no directory part, so nothing is created and
            // the file resolves against the current working directory.
            if (!string.IsNullOrEmpty(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            //An existing database is kept; Log rolls it over once it grows too large.
            CreateDatabase();
        }

        /// <summary>
        /// Event Viewer is written before the filter check, so System and Fatal entries reach it
        /// even when the filter level would drop them. Each call opens and disposes its own
        /// connection.
        /// </summary>
        public void Log(LogLevel logLevel, string source, string message)
        {
            //Log fatal entries to event viewer (in addition to the database)
            if (logLevel <= LogLevel.Fatal)
            {
                EventViewerLogger.Log(logLevel, source, message);
            }
            //Filter logs above the desired log level
            if (logLevel > LogFilterLevel)
            {
                return;
            }
            try
            {
                using (var conn = new System.Data.SQLite.SQLiteConnection($"Data Source={ConnectionString}"))
                {
                    conn.Open();
                    // List order fixes the parameter names: Source is $p0, LogLevel is $p1 and
                    // Message is $p2, so reordering the list means reordering the assignments
                    // below.
                    using (var cmd = GetInsertCommand(conn, "Logs", new List<string> { "Source", "LogLevel", "Message" }))
                    {
                        cmd.Parameters["$p0"].Value = source;
                        // The level is stored as its Description text, e.g. "Warning", not as its
                        // number.
                        cmd.Parameters["$p1"].Value = logLevel.GetDescription();
                        cmd.Parameters["$p2"].Value = message;
                        cmd.ExecuteNonQuery();
                    }
                }
                //Check database size, rollover if too large (2gb)
                if ((new FileInfo(ConnectionString).Length / 1024 / 1024 / 1024) >= 2)
                {
                    RolloverDatabase();
                }
            }
            catch (Exception e)
            {
                // Failures from the insert, the size check or the rollover all end up here and are
                // rethrown as IOException with the original exception inside.
                EventViewerLogger.Log(LogLevel.Fatal, "DatabaseLogger",  $"Failed to create database file at {ConnectionString}. Exception: {e}"
                        + Environment.NewLine + e.StackTrace);
                throw new IOException($"Failed to create database file at {ConnectionString}.", e);
            }
        }
        public void Log(string source, string message)
        {
            this.Log(LogLevel.Info, source, message);
        }
        /// <summary>
        /// Keeps a single backup: with "logs.db", any old "logs.db_rollover.bak" is deleted, the
        /// current file is renamed to that name, and a new empty database is created at "logs.db".
        /// </summary>
        private void RolloverDatabase()
        {
            try
            {
                //If database exists, create a rollover backup (and then delete database)
                if (File.Exists(ConnectionString))
                {
                    lock (ConnectionString)
                    {
                        if (File.Exists($"{ConnectionString}_rollover.bak"))
                        {
                            File.Delete($"{ConnectionString}_rollover.bak");
                        }
                        File.Move(ConnectionString, $"{ConnectionString}_rollover.bak");
                    }
                }
                // This also runs when the file was already gone, so the Logs table exists
                // afterwards either way.
                CreateDatabase();

            }
            catch (Exception e)
            {
                EventViewerLogger.Log(LogLevel.Fatal, "DatabaseLogger",  $"Failed to create database file at {ConnectionString}. Exception: {e}"
                        + Environment.NewLine + e.StackTrace);
                throw new IOException($"Failed to rollover database file at {ConnectionString}", e);
            }
        }
        /// <summary>
        /// Both branches end in InitializeSqlite, and CREATE TABLE IF NOT EXISTS leaves an existing
        /// Logs table and its rows as they are, so calling this on an existing file keeps its data.
        /// </summary>
        public void CreateDatabase()
        {
            try
            {
                if (!File.Exists(ConnectionString))
                {
                    SQLiteConnection.CreateFile(ConnectionString);
                    InitializeSqlite(ConnectionString);
                }
                else
                {
                    InitializeSqlite(ConnectionString);
                }
            }
            catch (Exception e)
            {
                EventViewerLogger.Log(LogLevel.Fatal, "DatabaseLogger",  $"Failed to create database file at {ConnectionString}. Exception: {e}"
                        + Environment.NewLine + e.StackTrace);
                throw new IOException($"Failed to create database file at {ConnectionString}.", e);
            }
        }

        private void InitializeSqlite(string connectionString)
        {
            using (var conn = new SQLiteConnection($"Data Source={connectionString}"))
            {
                conn.Open();

                // SQLite fills Id and Timestamp itself; CURRENT_TIMESTAMP is in UTC.
                string createTableQuery = @"
                    CREATE TABLE IF NOT EXISTS Logs (
                        Id INTEGER PRIMARY KEY AUTOINCREMENT,
                        Timestamp DATETIME DEFAULT CURRENT_TIMESTAMP,
                        Source TEXT,
                        LogLevel TEXT,
                        Message TEXT
                    )";

                using (var command = new SQLiteCommand(createTableQuery, conn))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Quotes the table and column names and numbers the parameters by position. Table "Logs"
        /// with [Source, LogLevel, Message] gives INSERT INTO "Logs"
        /// ("Source","LogLevel","Message") VALUES ($p0,$p1,$p2). Each parameter starts out empty so
        /// the caller can set it by name, and the caller must dispose the command.
        /// </summary>
        private static SQLiteCommand GetInsertCommand(SQLiteConnection conn, string table, List<string> cols)
        {
            var parameters = cols.Select((c, i) => $"$p{i}").ToList();
            var sql = $@"INSERT INTO ""{table}"" ({string.Join(",", cols.Select(c => $"\"{c}\""))}) VALUES ({string.Join(",", parameters)})";
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var name in parameters)
                cmd.Parameters.Add(new SQLiteParameter(name, ""));
            return cmd;
        }
    }
}
