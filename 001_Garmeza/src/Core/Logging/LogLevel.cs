/*
 * Log severities ordered Trace (0) to Fatal (5); None (6) is the highest value.
 */
namespace Calbedex.Plugins.Core.Logging {
    internal enum LogLevel {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5,
        None = 6,
    }
}
