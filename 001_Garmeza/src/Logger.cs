/*
 * Writes log entries to a per-session log file and, for entries that carry an exception, to a
 * separate per-session exception file, and forwards entries to a remote live sink. The static Log
 * methods build a UTC-stamped LogEntry and, depending on its level, hand it to AddLog for a
 * background write under a shared lock and to SendToLiveLog. Until ValidationState reports it is
 * initialized, file entries wait in a capped pending queue. The first write after that creates the
 * log file with a header and drains the queue in order. Live entries wait in their own capped
 * buffer until remote configuration loads, and are then sent or discarded depending on the
 * live-logging setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Logging;

/// <summary>
/// Most state is static and shared; the instance fields hold the live sink, whether the exception
/// file has been started, and whether a write failure is still to be reported.
/// </summary>
internal sealed class Logger
{
    /// <summary>
    /// One log record; CreateEntry fills Message, Level and a UTC Timestamp, and Exception may be
    /// null.
    /// </summary>
    public sealed class LogEntry
    {
        public string Message;
        public Exception Exception;
        public DateTime Timestamp;
        public LogLevel Level;

        /// <summary>
        /// Builds the message and optionally appends environment details
        /// </summary>
        public string Format(bool includeEnvironmentDetails)
        {
            var sb = new StringBuilder();
            // The first line combines Timestamp, Level and Message through one format string, so
            // every formatted entry starts with them.
            sb.AppendLine(string.Format(ResourceStrings.LookupString(-337373160), Timestamp, Level, Message));
            // SendToLiveLog asks for these details while WriteToFiles does not, because each file
            // already begins with a header built from the same ValidationState values.
            if (includeEnvironmentDetails)
            {
                sb.AppendLine(ResourceStrings.LookupString(-337373061));
                var program = ValidationState.GetProgramType();
                // Each detail line is added only when its value is non-blank, so missing program,
                // version or session data leaves no empty line.
                if (!string.IsNullOrWhiteSpace(program.ToString()))
                {
                    program = ValidationState.GetProgramType();
                    sb.AppendLine(ResourceStrings.LookupString(-337373091) + program.ToString() + ResourceStrings.LookupString(-337367599) + ValidationState.GetBuildVersion() + ResourceStrings.LookupString(-337373106));
                }
                if (!string.IsNullOrWhiteSpace(ValidationState.GetPluginVersionString()))
                {
                    sb.AppendLine(ResourceStrings.LookupString(-337373114) + ValidationState.GetPluginVersionString() + ResourceStrings.LookupString(-337373106));
                }
                if (!string.IsNullOrWhiteSpace(ValidationState.GetSessionId()))
                {
                    sb.AppendLine(ResourceStrings.LookupString(-337373010) + ValidationState.GetSessionId() + ResourceStrings.LookupString(-337373106));
                }
            }
            if (Exception != null)
            {
                sb.AppendLine(ResourceStrings.LookupString(-337373030));
                // For this exception type the key name and key value are listed before the general
                // exception chain.
                var validationEx = Exception as RemoteXmlClient.ValidationException2;
                if (validationEx != null)
                {
                    sb.AppendLine(ResourceStrings.LookupString(-337372955) + validationEx.KeyName + ResourceStrings.LookupString(-337373106));
                    sb.AppendLine(ResourceStrings.LookupString(-337372980) + validationEx.KeyValue + ResourceStrings.LookupString(-337373106));
                }
                sb.AppendLine(ResourceStrings.LookupString(-337372363));
                sb.AppendLine(ResourceStrings.LookupString(-337373030));
                sb.AppendLine(IoHelpers.FormatExceptionChain(Exception));
                // A ReflectionTypeLoadException keeps each failed type load in LoaderExceptions
                // rather than in its own message, so each one is formatted separately after the
                // main chain.
                var loaderEx = Exception as System.Reflection.ReflectionTypeLoadException;
                if (loaderEx != null)
                {
                    sb.AppendLine(ResourceStrings.LookupString(-337372378));
                    foreach (var loadEx in loaderEx.LoaderExceptions)
                    {
                        sb.AppendLine(IoHelpers.FormatExceptionChain(loadEx));
                    }
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Upper bound on files kept in each log folder, enforced by DeleteOldestLogFileIfNeeded before
    /// every append.
    /// </summary>
    private const int MaxLogFilesInFolder = 50;

    /// <summary>
    /// Shared instance that the static Log path reaches through GetInstance.
    /// </summary>
    private static readonly Logger _instance = new Logger();

    /// <summary>
    /// Serializes initialization, the pending queue, file appends and the two Read methods.
    /// </summary>
    private static readonly object _lock = new object();

    /// <summary>
    /// The exception file gets its header on the first exception entry only, so a session without
    /// exceptions never creates one through WriteToFiles.
    /// </summary>
    private bool _exceptionFileStarted;

    private IPluginWebApi _liveSink;

    /// <summary>
    /// Cleared after the first write failure is reported. The error entry logged from DoTryWrite
    /// goes through the same write path, so without this flag a failing disk would keep producing
    /// failure entries.
    /// </summary>
    bool _reportWriteFailure = true;

    /// <summary>
    /// Set by Initialize from the session id; null until then.
    /// </summary>
    private static string _logFilePath;

    private static string _exceptionFilePath;

    /// <summary>
    /// Built once in Initialize and reused as the top of the exception file.
    /// </summary>
    private static string _headerText;

    /// <summary>
    /// Entries at or above this level are passed to SendToLiveLog.
    /// </summary>
    private static LogLevel _consoleLevel = LogLevel.Info;

    /// <summary>
    /// Entries at or above this level are written to the files.
    /// </summary>
    private static LogLevel _fileLevel = LogLevel.Debug;

    private static LogLevel _liveLevel = LogLevel.Debug;

    // entries waiting to be sent to the live log
    static readonly Queue<LogEntry> _liveQueue = new Queue<LogEntry>();

    // entries written once logging is initialized
    static readonly Queue<LogEntry> _pendingQueue = new Queue<LogEntry>();

    /// <summary>
    /// Read and set only under _lock, through TryInitialize and Initialize.
    /// </summary>
    static bool _initialized;

    public Logger()
    {
    }

    public static Logger GetInstance() => _instance;

    /// <summary>
    /// Called under _lock. It returns false while ValidationState is not ready, so DoTryWrite
    /// queues the entry, and it runs Initialize on the first call after that.
    /// </summary>
    bool TryInitialize()
    {
        // Init-routine already triggered - early exit
        if (_initialized) return true;

        if (!ValidationState.IsInitialized())
        {
            return false;
        }
        Initialize();
        return true;
    }

    private void Initialize()
    {
        _headerText = BuildHeader();
        // The two files live in separate folders under the program's app-data folder and are named
        // from the session id, so each session gets its own pair.
        _logFilePath = Path.Combine(GetLogFolder(ResourceStrings.LookupString(-337372402)).FullName, ResourceStrings.LookupString(-337372415) + ValidationState.GetSessionId() + ResourceStrings.LookupString(-337372299));
        _exceptionFilePath = Path.Combine(GetLogFolder(ResourceStrings.LookupString(-337372312)).FullName, ResourceStrings.LookupString(-337372323) + ValidationState.GetSessionId() + ResourceStrings.LookupString(-337372299));
        // WriteAllText replaces any existing file of the same name, so the log file starts with
        // the header.
        File.WriteAllText(_logFilePath, _headerText);
        _initialized = true;

        // Write messages accumulated before initialization
        while (_pendingQueue.Count > 0)
        {
            // Pending entries are written in arrival order after the header, through the same
            // WriteToFiles used for later writes.
            WriteToFiles(_pendingQueue.Dequeue());
        }
    }

    /// <summary>
    /// Lines from ValidationState come first, then a key/value section only when
    /// GetLoggingHeaderInfo returns a non-empty map, then a closing line.
    /// </summary>
    private static string BuildHeader()
    {
        var builder = new StringBuilder();
        builder.AppendLine(ResourceStrings.LookupString(-337372333) + ValidationState.GetName());
        builder.AppendLine(ResourceStrings.LookupString(-337372229) + ValidationState.GetMajorVersion());
        builder.AppendLine(ResourceStrings.LookupString(-337372258) + ValidationState.GetLanguage());
        builder.AppendLine(string.Format(ResourceStrings.LookupString(-337372286), ValidationState.GetProgramType()));
        builder.AppendLine(ResourceStrings.LookupString(-337372180) + ValidationState.GetPluginVersionString());
        var headerInfo = ValidationState.GetLoggingHeaderInfo();
        if (headerInfo != null && headerInfo.Count > 0)
        {
            builder.AppendLine(ResourceStrings.LookupString(-337372198));
            foreach (KeyValuePair<string, string> pair in headerInfo)
            {
                builder.AppendLine(pair.Key + ResourceStrings.LookupString(-337372626) + pair.Value);
            }
        }
        builder.AppendLine(ResourceStrings.LookupString(-337372633));
        return builder.ToString();
    }

    /// <summary>
    /// A blank message falls back to the exception's message. For example, a whitespace message
    /// with an exception whose Message is "timeout" yields Message "timeout"; with no exception it
    /// becomes empty.
    /// </summary>
    private static LogEntry CreateEntry(string message, LogLevel level, Exception exception)
    {
        string exceptionMessage = exception != null ? exception.Message : string.Empty;
        return new LogEntry()
        {
            Message = !string.IsNullOrWhiteSpace(message) ? message : exceptionMessage,
            Exception = exception,
            Timestamp = DateTime.UtcNow,
            Level = level
        };
    }

    /// <summary>
    /// Returns false without logging for a non-null value. For null it logs a Debug entry naming
    /// the calling method, taken from the stack frame one level up, together with the argument
    /// name, then returns true.
    /// </summary>
    public static bool IsNullArgument(object value, string name)
    {
        if (value != null)
        {
            return false;
        }
        string callerName = new StackFrame(1, true).GetMethod()?.Name;
        Log(ResourceStrings.LookupString(-337372558) + callerName + ResourceStrings.LookupString(-337372590) + name, LogLevel.Debug, null);
        return true;
    }

    /// <summary>
    /// The two level checks are independent, so an entry may go to the files, the live log, both or
    /// neither. The entry is returned for callers such as NotifyUser or ShowError.
    /// </summary>
    private static LogEntry Log(string message, LogLevel level, Exception exception)
    {
        var entry = CreateEntry(message, level, exception);
        if (level >= _fileLevel)
        {
            GetInstance().AddLog(entry);
        }
        if (level >= _consoleLevel)
        {
            GetInstance().SendToLiveLog(entry);
        }
        return entry;
    }

    public static LogEntry LogTrace(string message, Exception exception) => Log(message, LogLevel.Trace, exception);

    public static LogEntry LogDebug(string message, Exception exception) => Log(message, LogLevel.Debug, exception);

    public static LogEntry LogInfo(string message, Exception exception) => Log(message, LogLevel.Info, exception);

    public static LogEntry LogWarning(string message, Exception exception) => Log(message, LogLevel.Warn, exception);

    public static LogEntry LogError(string message, Exception exception) => Log(message, LogLevel.Error, exception);

    public static LogEntry LogFatal(string message, Exception exception) => Log(message, LogLevel.Fatal, exception);

    /// <summary>
    /// Goes straight to AddLog on a new Logger, skipping the level checks and the live log; Level
    /// keeps its default value.
    /// </summary>
    public static void LogMethodEntry(MethodBase method, string message)
    {
        var entry = new LogEntry()
        {
            Message = message,
            Exception = null,
            Timestamp = DateTime.UtcNow
        };
        new Logger().AddLog(entry);
    }

    /// <summary>
    /// Writes the entry on a background thread
    /// </summary>
    private void AddLog(LogEntry entry)
    {
        ThreadingHelper.RunInBackground(() =>
        {
            DoTryWrite(entry);
        });
    }

    /// <summary>
    /// Performs thread-lock and queues entries until <see cref="TryInitialize"/> succeeds
    /// </summary>
    private void DoTryWrite(LogEntry entry)
    {
        try
        {
            // thread lock
            lock (_lock)
            {
                // Before initialization the entry is parked, and TryInitialize drains the queue on
                // the first call that succeeds.
                if (!TryInitialize())
                {
                    _pendingQueue.Enqueue(entry);
                    // Enqueueing and then trimming keeps at most 100000 entries by dropping the
                    // oldest.
                    if (_pendingQueue.Count > 100000)
                    {
                        _pendingQueue.Dequeue();
                    }
                    return;
                }
                WriteToFiles(entry);
            }
        }
        catch (Exception ex)
        {
            // Any exception from initialization or file IO ends up here, so the background task
            // does not throw; only the first one is reported.
            if (_reportWriteFailure)
            {
                _reportWriteFailure = false;
                Log(ResourceStrings.LookupString(-337372723), LogLevel.Error, ex);
            }
        }
    }

    /// <summary>
    /// Writes the content of an entry to the log file, and to the exception file if it carries an exception.
    /// </summary>
    private void WriteToFiles(LogEntry entry)
    {
        // One formatted snapshot is shared by both files, so they hold identical text for the
        // entry.
        var snapshot = entry.Format(false);

        // Pruning runs before each append, so every append starts with fewer than
        // MaxLogFilesInFolder files in the folder.
        DeleteOldestLogFileIfNeeded(GetLogFolder(ResourceStrings.LookupString(-337372402)));
        File.AppendAllText(_logFilePath, snapshot);

        // Write Exception file if any
        if (entry.Exception != null)
        {
            if (!_exceptionFileStarted)
            {
                File.WriteAllText(_exceptionFilePath, _headerText);
                _exceptionFileStarted = true;
            }
            DeleteOldestLogFileIfNeeded(GetLogFolder(ResourceStrings.LookupString(-337372312)));
            File.AppendAllText(_exceptionFilePath, snapshot);
        }
    }

    /// <summary>
    /// Lets other code report errors through a plain callback that ends in LogError.
    /// </summary>
    public static Action<string, Exception> GetErrorHandler()
    {
        return (message, exception) => LogError(message, exception);
    }

    /// <summary>
    /// Until a sink is set, the null-conditional calls skip sending.
    /// </summary>
    public void SetLiveSink(IPluginWebApi sink)
    {
        _liveSink = sink;
    }

    /// <summary>
    /// Runs without _lock; the buffer holds entries while remote configuration is still loading.
    /// </summary>
    private void SendToLiveLog(LogEntry entry)
    {
        _liveQueue.Enqueue(entry);
        // Enqueueing and then trimming at 1000 keeps at most 999 entries: with 999 buffered, a new
        // entry makes 1000 and the oldest is dropped.
        if (_liveQueue.Count >= 1000)
        {
            _liveQueue.Dequeue();
        }
        if (!RemoteConfigProvider.IsLoaded())
        {
            return;
        }
        if (!IsLiveLoggingEnabled())
        {
            // With live logging off, buffered entries are discarded rather than kept for later.
            _liveQueue.Clear();
            return;
        }
        while (_liveQueue.Count > 0)
        {
            var queued = _liveQueue.Dequeue();
            try
            {
                // Entries are dequeued before sending, so one that fails or meets a null sink is
                // dropped; the empty catch keeps one failure from stopping the rest.
                _liveSink?.DeleteProject(StripFormatting(queued.Format(true)));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Sends the message followed by the entire current log file text, with formatting stripped; a
    /// failure is logged as an error instead of thrown.
    /// </summary>
    public static void SendLive(string message)
    {
        try
        {
            GetInstance()._liveSink?.DeleteProject(StripFormatting(message + ReadLogText()));
        }
        catch (Exception ex)
        {
            LogError(ResourceStrings.LookupString(-337372489), ex);
        }
    }

    private static bool IsLiveLoggingEnabled()
    {
        return RemoteConfigProvider.GetBool(PluginConfigKey.EnableLiveLogging);
    }

    public static string StripFormatting(string text)
    {
        if (text == null)
        {
            return null;
        }
        // Removes every match of the resource pattern; null input returns null.
        return Regex.Replace(text, ResourceStrings.LookupString(-337372541), string.Empty);
    }

    public static void NotifyUser(LogEntry entry)
    {
        // Shows the entry's message with an empty title and an OK button.
        MessageBoxHelper.QueryValue(entry.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    public static void ShowError(LogEntry entry, string title)
    {
        // A null title falls back to a resource string.
        MessageBoxHelper.QueryValue(entry.Message, title ?? ResourceStrings.LookupString(-337372439), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static string ReadLogText()
    {
        lock (_lock)
        {
            // Before Initialize, _logFilePath is null, File.Exists returns false and the result is
            // empty.
            if (File.Exists(_logFilePath))
            {
                return File.ReadAllText(_logFilePath);
            }
            return string.Empty;
        }
    }

    public string ReadErrorText()
    {
        lock (_lock)
        {
            // Stays empty until the first exception entry has created the file.
            if (File.Exists(_exceptionFilePath))
            {
                return File.ReadAllText(_exceptionFilePath);
            }
            return string.Empty;
        }
    }

    private static DirectoryInfo GetLogFolder(string folderName)
    {
        string appDataFolder = IoHelpers.GetAppDataFolder();
        var program = ValidationState.GetProgramType();
        // The path is the app-data folder, then the program type, then folderName; EnsureDirectory
        // supplies the DirectoryInfo.
        return IoHelpers.EnsureDirectory(Path.Combine(appDataFolder, program.ToString(), folderName));
    }

    /// <summary>
    /// If the number of files in <paramref name="folder"/> + 1 exceeds the allowed number of files,
    /// delete the oldest ones to make space for a new log file.
    /// </summary>
    private static void DeleteOldestLogFileIfNeeded(DirectoryInfo folder)
    {
        var files = folder.GetFiles();
        if (files.Length >= MaxLogFilesInFolder)
        {
            // Deletes enough of the oldest-written files to leave MaxLogFilesInFolder - 1: with 52
            // files, 52 - 50 + 1 = 3 are removed, leaving 49.
            var oldestFiles = files.OrderBy(f => f.LastWriteTimeUtc).Take(files.Length - MaxLogFilesInFolder + 1);
            foreach (var file in oldestFiles)
            {
                File.Delete(file.FullName);
            }
        }
    }

    public static LogLevel SetFileLevel(LogLevel level)
    {
        // Each level setter stores the level, logs the change at Info through the normal
        // thresholds, and returns the stored value.
        _fileLevel = level;
        LogInfo(string.Format(ResourceStrings.LookupString(-337372462), _fileLevel), null);
        return _fileLevel;
    }

    public static LogLevel GetFileLevel() => _fileLevel;

    public static LogLevel SetConsoleLevel(LogLevel level)
    {
        _consoleLevel = level;
        LogInfo(string.Format(ResourceStrings.LookupString(-337373923), _consoleLevel), null);
        return _consoleLevel;
    }

    public static LogLevel SetLiveLevel(LogLevel level)
    {
        _liveLevel = level;
        LogInfo(string.Format(ResourceStrings.LookupString(-337373833), _liveLevel), null);
        return _liveLevel;
    }
}
