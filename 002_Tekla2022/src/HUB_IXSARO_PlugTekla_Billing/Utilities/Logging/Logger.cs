/*
 * Sends log entries to a per-session log file and to an optional live sink, and filters each
 * target by its own minimum level. File writes run on a background thread under a shared lock.
 * Until VersionProvider reports that it is initialized, they wait in a bounded queue and are
 * flushed after the file header is written. Entries that carry an exception are also copied to a
 * backup file, which gets its header with the first such entry. Both folders are pruned by age
 * before each append. Live entries are buffered until feature flags are ready, then sent in order
 * or discarded, depending on the live-logging flag.
 */
using Calbedex.Plugins.Core;
using Calbedex.Plugins.Core.Client.Shared.Modals.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Client.Shared.Services;
using Calbedex.Plugins.Core.Client.Shared.Views.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Extensions;
using Calbedex.Plugins.Core.Logging;
using Calbedex.Plugins.Core.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class Logger
{
    /// <summary>
    /// The one shared instance that the static Log path always goes through, so both the live sink
    /// and the per-instance flags below belong to it.
    /// </summary>
    private static readonly Logger instance = new Logger();
    /// <summary>
    /// Serializes background appends with ReadLogFile and ReadBackupFile, so a read never sees a
    /// half-written append.
    /// </summary>
    private static readonly Object syncRoot = new Object();
    /// <summary>
    /// Turned off after the first failed write, so the failure is reported once; without this,
    /// reporting the failure would schedule another write that could fail again in a loop.
    /// </summary>
    private bool reportSaveErrors = true;
    /// <summary>
    /// The backup file gets its header only when the first entry with an exception arrives, so a
    /// session without errors never creates that file.
    /// </summary>
    private bool backupHeaderWritten = false;
    private IProjectApi liveSink;
    private static string logFilePath;
    private static string backupFilePath;
    private static string logHeader;

    // We keep the minimum level we want to log, and anything
    // higher priority also gets logged.
    // This means that log level 'Info' includes 'Info,
    // Warning, and Error'
    private static LogLevel liveLevel = LogLevel.Info;

    /// <summary>
    /// Debug is the lowest level, so by default every entry reaches the file.
    /// </summary>
    private static LogLevel fileWriteLevel = LogLevel.Debug;

    private static LogLevel auxLevel = LogLevel.Debug;

    /// <summary>
    /// Set once by Initialize; until then, file entries wait in pendingFileQueue.
    /// </summary>
    private static bool initialized = false;
    private static readonly Queue<LogEntry> liveQueue = new Queue<LogEntry>();
    private static readonly Queue<LogEntry> pendingFileQueue = new Queue<LogEntry>();

    static Logger()
    {
    }

    public Logger()
    {
    }

    /// <summary>
    /// Paths and the header need the session id and version data, so setup is put off until
    /// VersionProvider is ready. False tells WriteToFile to queue the entry instead.
    /// </summary>
    private bool EnsureInitialized()
    {
        if (initialized)
        {
            return true;
        }

        if (VersionProvider.IsInitialized() == false)
        {
            return false;
        }

        Initialize();

        return true;
    }

    /// <summary>
    /// Runs under syncRoot from WriteToFile. WriteAllText replaces any existing file with the
    /// header, and the entries queued before initialization are then appended in arrival order
    /// after it.
    /// </summary>
    private void Initialize()
    {
        logHeader = BuildHeader();
        string dir = GetLogDirectory(StringPool.GetString(744411180)).FullName;
        logFilePath = Path.Combine(dir, StringPool.GetString(744411171) + VersionProvider.GetSessionId() + StringPool.GetString(744411223));

        string dir2 = GetLogDirectory(StringPool.GetString(744411210)).FullName;
        backupFilePath = Path.Combine(dir2, StringPool.GetString(744411263) + VersionProvider.GetSessionId() + StringPool.GetString(744411223));

        File.WriteAllText(logFilePath, logHeader);
        initialized = true;

        while (pendingFileQueue.Count > 0)
        {
            this.AppendToFiles(pendingFileQueue.Dequeue());
        }
    }

    public static Logger GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The additional-info section is added only when the dictionary is non-null and has at least
    /// one pair; each pair becomes one line of key, separator and value.
    /// </summary>
    private static string BuildHeader()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(StringPool.GetString(744411249) + VersionProvider.GetPluginVersion());
        sb.AppendLine(StringPool.GetString(744411289) + VersionProvider.GetCoreVersion());
        sb.AppendLine(StringPool.GetString(744411324) + VersionProvider.GetRuntimeVersion());
        sb.AppendLine(string.Format(StringPool.GetString(744411296), VersionProvider.GetCadProgram()));
        sb.AppendLine(StringPool.GetString(744411342) + VersionProvider.GetUserId());

        if (VersionProvider.GetAdditionalInfo() != null)
        {
            if (VersionProvider.GetAdditionalInfo().Count > 0)
            {
                sb.AppendLine(StringPool.GetString(744411384));
                foreach (var kvp in VersionProvider.GetAdditionalInfo())
                {
                    sb.AppendLine(kvp.Key + StringPool.GetString(744411404) + kvp.Value);
                }
            }
        }
        sb.AppendLine(StringPool.GetString(744411397));

        return sb.ToString();
    }

    /// <summary>
    /// A blank message falls back to the exception's message, then to an empty string; for example,
    /// message "  " with an exception whose message is "Timeout" yields "Timeout".
    /// </summary>
    private static LogEntry CreateEntry(string message, LogLevel logLevel, Exception exception)
    {
        var entry = new LogEntry
        {
            Message = string.IsNullOrWhiteSpace(message) ? (exception != null ? exception.Message : string.Empty) : message,
            Error = exception,
            Timestamp = DateTime.UtcNow,
            Level = logLevel,
        };

        return entry;
    }

    /// <summary>
    /// Returns true and writes a Debug entry when p is null, so the caller can branch on it;
    /// StackFrame(1) names the method that called this one, not this method itself.
    /// </summary>
    public static bool LogNullArgument(object p, string name)
    {
        if (object.Equals(p, null))
        {
            string fname = new System.Diagnostics.StackFrame(1, true).GetMethod()?.Name;
            Logger.Log(StringPool.GetString(744411472) + fname + StringPool.GetString(744411504) + name, LogLevel.Debug, null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The two thresholds are checked independently. With the defaults, a Debug entry goes only to
    /// the file, while Warning goes to both. The entry is returned so callers can pass it on, for
    /// example to ShowInfoMessage.
    /// </summary>
    private static LogEntry Log(string message, LogLevel logLevel, Exception exception)
    {
        var entry = Logger.CreateEntry(message, logLevel, exception);

        if (logLevel >= fileWriteLevel)
        {
            Logger.GetInstance().WriteToFile(entry);
        }
        if (logLevel >= liveLevel)
        {
            Logger.GetInstance().SendToLive(entry);
        }

        return entry;
    }

    public static LogEntry LogDebug(string message, Exception exception)
    {
        return Log(message, LogLevel.Debug, exception);
    }

    public static LogEntry LogInformation(string message, Exception exception)
    {
        return Log(message, LogLevel.Info, exception);
    }

    public static LogEntry LogWarning(string message, Exception exception)
    {
        return Log(message, LogLevel.Warning, exception);
    }

    public static LogEntry LogError(string message, Exception exception)
    {
        return Log(message, LogLevel.Error, exception);
    }

    public static LogEntry LogCritical(string message, Exception exception)
    {
        return Log(message, LogLevel.Critical, exception);
    }

    public static LogEntry LogFatal(string message, Exception exception)
    {
        return Log(message, LogLevel.Fatal, exception);
    }

    /// <summary>
    /// Skips both level checks and the live sink and goes straight to the file path through a fresh
    /// Logger, so it uses that object's own reportSaveErrors and backup-header flags.
    /// </summary>
    public static void LogMethodEntry(System.Reflection.MethodBase methodInfo, string message)
    {
        LogEntry entry = new LogEntry
        {
            Message = message,
            Error = null,
            Timestamp = DateTime.UtcNow,
        };
        new Logger().WriteToFile(entry);
    }


    /// <summary>
    /// The caller returns at once; the disk work runs later on a background thread, so entries
    /// logged together are not guaranteed to land in call order.
    /// </summary>
    private void WriteToFile(LogEntry logEntry)
    {
        UiDispatcher2.RunOnBackgroundThread(() =>
        {
            try
            {
                lock (syncRoot)
                {
                    if (EnsureInitialized() == false)
                    {
                        // check to avoid memory leak
                        pendingFileQueue.Enqueue(logEntry);

                        // Drops the oldest queued entry once the count passes 100000, so the queue
                        // never holds more than 100000 entries while initialization is pending.
                        if (pendingFileQueue.Count > 100000)
                        {
                            pendingFileQueue.Dequeue();
                        }
                        return;
                    }

                    AppendToFiles(logEntry);
                }
            }
            catch (Exception savingException)
            {
                // The report goes back through Log, which schedules another background write; the
                // cleared flag stops that write from reporting again if it also fails.
                if (this.reportSaveErrors)
                {
                    this.reportSaveErrors = false;
                    Logger.Log(StringPool.GetString(744411887), LogLevel.Error, savingException);
                }
            }
        });
    }

    /// <summary>
    /// Every entry goes to the session log. Entries with an exception are also appended to the
    /// backup file, and each folder is pruned just before it is written to.
    /// </summary>
    private void AppendToFiles(LogEntry logEntry)
    {
        string allText = logEntry.ToReportText(false);

        RemoveOldFiles(GetLogDirectory(StringPool.GetString(744411180)));
        File.AppendAllText(logFilePath, allText);

        if (logEntry.Error != null)
        {
            if (this.backupHeaderWritten == false)
            {
                File.WriteAllText(backupFilePath, logHeader);
                this.backupHeaderWritten = true;
            }
            RemoveOldFiles(GetLogDirectory(StringPool.GetString(744411210)));
            File.AppendAllText(backupFilePath, allText);
        }
    }

    /// <summary>
    /// Every message sent through the returned delegate is logged at Critical, whatever its real
    /// severity.
    /// </summary>
    public static Action<string, Exception> GetLogDelegate()
    {
        return (message, exception) => Logger.LogCritical(message, exception);
    }

    public void SetLiveSink(IProjectApi senderStrategy)
    {
        liveSink = senderStrategy;
    }

    /// <summary>
    /// Enqueueing happens first, so entries made before feature flags are ready are kept and sent
    /// later. Once the count reaches 1000, the oldest is dropped: 999 queued plus a new one gives
    /// 1000, then 999. With no sink set, dequeued entries are simply discarded.
    /// </summary>
    private void SendToLive(LogEntry logEntry)
    {
        liveQueue.Enqueue(logEntry);

        if (liveQueue.Count >= 1000)
        {
            liveQueue.Dequeue();
        }

        if (FeatureFlags.IsReady() == false)
        {
            return;
        }

        if (IsLiveLoggingEnabled() == false)
        {
            liveQueue.Clear();
            return;
        }

        while (liveQueue.Count > 0)
        {
            var queuedlogEntry = liveQueue.Dequeue();
            // A failed send is swallowed so the remaining entries still go out; the failed entry
            // is not re-queued.
            try
            {
                liveSink?.SendLiveLog(Logger.StripColorCodes(queuedlogEntry.ToReportText(true)));
            }
            catch { }
        }
    }

    /// <summary>
    /// Sends the given text followed by the whole current log file; a failure is logged at Critical
    /// instead of being thrown.
    /// </summary>
    public static void SendLiveMessage(string trkMessage)
    {
        try
        {
            GetInstance().liveSink?.SendLiveLog(Logger.StripColorCodes(trkMessage + Logger.ReadLogFile()));
        }
        catch (Exception e)
        {
            Logger.LogCritical(StringPool.GetString(744411541), e);
        }
    }

    private static bool IsLiveLoggingEnabled()
    {
        return FeatureFlags.IsEnabled(PluginConfigKey.EnableLiveLogging);
    }

    /// <summary>
    /// Null passes through unchanged; otherwise, every match of the pooled pattern is removed.
    /// </summary>
    public static string StripColorCodes(string text)
    {
        if (text == null)
        {
            return null;
        }

        return Regex.Replace(text, StringPool.GetString(744411553), string.Empty);
    }

    public static void ShowInfoMessage(LogEntry logEntry)
    {
        // The prompt's result is discarded, so the caller does not wait on the user.
        _ = MessageBoxService.ShowPrompt(logEntry.Message, string.Empty, DialogButtons.OK, AlertIcon.Asterisk);
    }

    public static void ShowErrorMessage(LogEntry logEntry, string error)
    {
        // A null error text falls back to a pooled default caption.
        MessageBoxService.ShowPrompt(logEntry.Message, error ?? StringPool.GetString(744411595), DialogButtons.OK, AlertIcon.Error);
    }

    /// <summary>
    /// Before initialization logFilePath is null, File.Exists returns false, and the result is an
    /// empty string.
    /// </summary>
    public static string ReadLogFile()
    {
        lock (syncRoot)
        {
            if (File.Exists(Logger.logFilePath))
            {
                return File.ReadAllText(Logger.logFilePath);
            }
            else
            {
                return string.Empty;
            }
        }
    }
    public string ReadBackupFile()
    {
        lock (syncRoot)
        {
            if (File.Exists(backupFilePath))
            {
                return File.ReadAllText(backupFilePath);
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// The path is data folder, then CAD program name, then folder name, so each CAD program keeps
    /// separate logs.
    /// </summary>
    private static DirectoryInfo GetLogDirectory(string folderName)
    {
        return Helpers.EnsureDirectory(Path.Combine(Helpers.GetDataFolder(), VersionProvider.GetCadProgram().ToString(), folderName));
    }

    /// <summary>
    /// Once a folder holds 50 or more files, the oldest by last write time are deleted down to 49,
    /// leaving room for the file about to be written. For example, 52 files lose the 3 oldest.
    /// </summary>
    private static void RemoveOldFiles(DirectoryInfo directory)
    {
        FileInfo[] files = directory.GetFiles();
        if (files.Length >= 50)
        {
            foreach (FileInfo file in files.OrderBy(s => s.LastWriteTimeUtc).Take(files.Length - 50 + 1))
            {
                File.Delete(file.FullName);
            }
        }
    }

    /// <summary>
    /// The change is logged at Warning after assignment, so the new file threshold already applies
    /// to that message.
    /// </summary>
    public static LogLevel SetFileWriteLevel(LogLevel logLevel)
    {
        fileWriteLevel = logLevel;

        LogWarning(string.Format(StringPool.GetString(744411632), fileWriteLevel), null);

        return fileWriteLevel;
    }

    public static LogLevel GetFileWriteLevel()
    {
        return fileWriteLevel;
    }

    /// <summary>
    /// As with the file level, the Warning announcing the change is filtered by the new live
    /// threshold.
    /// </summary>
    public static LogLevel SetLiveLevel(LogLevel logLevel)
    {
        liveLevel = logLevel;

        LogWarning(string.Format(StringPool.GetString(744414783), liveLevel), null);

        return liveLevel;
    }

    /// <summary>
    /// Stores the level and announces the change at Warning, like the other setters.
    /// </summary>
    public static LogLevel SetAuxLevel(LogLevel logLevel)
    {
        Logger.auxLevel = logLevel;

        LogWarning(string.Format(StringPool.GetString(744414805), Logger.auxLevel), null);

        return Logger.auxLevel;
    }

    public sealed class LogEntry
    {
        public string Message;
        public Exception Error;
        public DateTime Timestamp;
        public LogLevel Level;

        /// <summary>
        /// File writes pass false and live sends pass true, which adds CAD program and version,
        /// user id and session id lines, each only when non-blank. Exceptions add server message
        /// and detail for ServerExceptionBase, the formatted exception, and every loader exception
        /// for ReflectionTypeLoadException.
        /// </summary>
        public string ToReportText(bool isWebTracking)
        {
            StringBuilder allText = new StringBuilder();

            allText.AppendLine(string.Format(StringPool.GetString(744411962), Timestamp, Level, Message));

            if (isWebTracking)
            {
                allText.AppendLine(StringPool.GetString(744411993));
                CadProgram cadProgram = VersionProvider.GetCadProgram();
                if (!string.IsNullOrWhiteSpace(cadProgram.ToString()))
                {
                    allText.AppendLine(StringPool.GetString(744412031) + cadProgram.ToString() + StringPool.GetString(744417011) + VersionProvider.GetCadVersion() + StringPool.GetString(744412012));
                }
                if (!string.IsNullOrWhiteSpace(VersionProvider.GetUserId()))
                {
                    allText.AppendLine(StringPool.GetString(744412004) + VersionProvider.GetUserId() + StringPool.GetString(744412012));
                }
                if (!string.IsNullOrWhiteSpace(VersionProvider.GetSessionId()))
                {
                    allText.AppendLine(StringPool.GetString(744412044) + VersionProvider.GetSessionId() + StringPool.GetString(744412012));
                }
            }

            if (Error != null)
            {
                allText.AppendLine(StringPool.GetString(744412088));

                if (Error is Layers.ServerExceptionBase subExp)
                {
                    allText.AppendLine(StringPool.GetString(744412103) + subExp.ServerMessage + StringPool.GetString(744412012));
                    allText.AppendLine(StringPool.GetString(744412142) + subExp.ServerDetail + StringPool.GetString(744412012));
                }
                allText.AppendLine(StringPool.GetString(744411159));
                allText.AppendLine(StringPool.GetString(744412088));
                allText.AppendLine(Helpers.FormatException(Error));

                if (Error is System.Reflection.ReflectionTypeLoadException exTypeLoad)
                {
                    allText.AppendLine(StringPool.GetString(744411140));
                    foreach (Exception typeException in exTypeLoad.LoaderExceptions)
                    {
                        allText.AppendLine(Helpers.FormatException(typeException));
                    }
                }
            }

            return allText.ToString();
        }
    }
}
