/*
 * Orders severities from System (0) to Trace (6), with lower numbers more severe; DatabaseLogger
 * compares these numbers to filter entries and stores the Description text.
 */
using System.ComponentModel;

namespace Gardavel.Core.Logging
{
    public enum LogLevel
    {
        [Description("System")]
        System=0,
        [Description("Fatal")]
        Fatal = 1,
        [Description("Error")]
        Error,
        [Description("Warning")]
        Warning,
        [Description("Info")]
        Info,
        [Description("Debug")]
        Debug,
        [Description("Trace")]
        Trace
    }
}
