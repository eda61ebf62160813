/*
 * Writes a formatted message to the Windows Application event log. Fatal and Error become Error
 * entries, Warning becomes a Warning entry, and all other levels become Information. The shorter
 * overloads default the level to Info, and the shortest one also supplies the source. Failures are
 * caught and printed to the console instead of being thrown, so DatabaseLogger's error paths can
 * call it without raising a second exception.
 */
using System;
using System.Diagnostics;
using Gardavel.Core.Util;

namespace Gardavel.Core.Logging
{
    public class EventViewerLogger
    {
        public static void Log(LogLevel logLevel, string source, string message)
        {
            try
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    // The caller's source appears only inside the text, e.g. "[Error] Db:
                    // timeout"; the entry's own source is always "Application".
                    string logMessage = $"[{logLevel.GetDescription()}] {source}: {message}";

                    switch (logLevel)
                    {
                        case LogLevel.Fatal:
                        case LogLevel.Error:
                            eventLog.WriteEntry(logMessage, EventLogEntryType.Error);
                            break;
                        case LogLevel.Warning:
                            eventLog.WriteEntry(logMessage, EventLogEntryType.Warning);
                            break;
                        default:
                            eventLog.WriteEntry(logMessage, EventLogEntryType.Information);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                //If there's some problem writing to EventViewer, then write it to console.
                Console.WriteLine("Failed to log to Event Viewer: " + e.Message);
            }
        }

        public static void Log(string source, string message)
        {
            Log(LogLevel.Info, source,  message);
        }
        public static void Log(string message)
        {
            // Fixed source name used when the caller gives none.
            Log(LogLevel.Info, "GARDAVEL Module", message);
        }
    }
}
