/*
 * Keeps pairs on disk as one file each in a folder under the app-data folder, found by file name
 * without extension. Each file holds the Base64 SHA-256 of Value on its first line, Key on the
 * second and Value after that. GetOrAddPair reads the stored hash for a model id, hands it with id
 * to the create callback, and writes the returned pair over any file named by its Key. Progress
 * and failures go to static handlers shared by every instance, and exceptions are reported there
 * instead of propagating.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class FileCache : ILogSink {
    /// <summary>
    /// Static, so a handler set through any instance applies to all; while null, errors and
    /// messages are silently dropped.
    /// </summary>
    private static Action<string, Exception> errorHandler = null;
    private static Action<string> messageHandler = null;
    /// <summary>
    /// Also a folder segment in OmInfosLocalBasePath, so changing it moves where pairs are read and
    /// written.
    /// </summary>
    private static string logPath = string.Empty;

    public Action<string, Exception> GetErrorHandler() {
        return errorHandler;
    }

    public void SetErrorHandler(Action<string, Exception> handler) {
        errorHandler = handler;
    }

    public Action<string> GetMessageHandler() {
        return messageHandler;
    }

    public void SetMessageHandler(Action<string> handler) {
        messageHandler = handler;
    }

    public string GetLogPath() {
        return logPath;
    }

    public void SetLogPath(string path) {
        logPath = path;
    }

    public NamedPair GetNamedPair(string modelIDStr) {
        OnSetMessage(ResourceStrings.LookupString(-337292753) + modelIDStr);
        NamedPair omInfo = null;
        var fileName = GetLocalOmInfoFileName(modelIDStr);
        // A null file name means no match, or a lookup error already reported, and the method
        // returns null.
        if (fileName is not null) {
            try {
                using (var fs = new FileStream(fileName, FileMode.Open))
                    using (var sr = new StreamReader(fs)) {
                    // Skips the stored hash line so Key and Value line up with the layout
                    // GetOrAddPair writes.
                    sr.ReadLine();
                    omInfo = new NamedPair {
                        Key = sr.ReadLine(),
                        Value = sr.ReadToEnd()
                    };
                }
            } catch (Exception ex) {
                OnError(ResourceStrings.LookupString(-337292673), ex);
            }
        }
        OnSetMessage(ResourceStrings.LookupString(-337292717));
        return omInfo;
    }

    public NamedPair? GetOrAddPair(string id, string? modelIDStr, Func<string, string?, NamedPair> create) {
        OnSetMessage(ResourceStrings.LookupString(-337292641) + modelIDStr);
        // Null when no file matches, letting create tell a new pair from one already on disk.
        string mid = ReadStoredKey(modelIDStr);
        NamedPair omInfo = null;
        try {
            omInfo = create(id, mid);
            if (omInfo is not null) {
                string n = FileSystemHelpers.JoinPath(new[] { OmInfosLocalBasePath.FullName, omInfo.Key + ResourceStrings.LookupString(-337372299) });
                string m = GetPairKey(omInfo);
                // Removed first because FileMode.CreateNew throws when the file already exists.
                FileSystemHelpers.DeleteFile(n);
                using (var fs = new FileStream(n, FileMode.CreateNew))
                    using (var sw = new StreamWriter(fs)) {
                    sw.WriteLine(m);
                    sw.WriteLine(omInfo.Key);
                    sw.WriteLine(omInfo.Value);
                }
                OnSetMessage(ResourceStrings.LookupString(-337292562) + modelIDStr + ResourceStrings.LookupString(-337292600));
            } else {
                OnSetMessage(ResourceStrings.LookupString(-337269476) + modelIDStr + ResourceStrings.LookupString(-337269396));
            }
        } catch (Exception ex) when (ex is RemoteXmlClient.ClientException || ex is RemoteXmlClient.ValidationException2) {
            OnError(ResourceStrings.LookupString(-337269412), ex);
        } catch (Exception ex) {
            OnError(ResourceStrings.LookupString(-337269326), ex);
        }
        // If writing fails after create succeeded, the created pair is still returned.
        return omInfo;
    }

    private static void OnSetMessage(string message) {
        messageHandler?.Invoke(message);
    }

    private static void OnError(string message, Exception ex) {
        errorHandler?.Invoke(message, ex);
    }

    private static string? ReadStoredKey(string? modelIDStr) {
        var fileName = GetLocalOmInfoFileName(modelIDStr);
        if (fileName is null) {
            return null;
        }
        string? key = null;
        try {
            using (var fs = new FileStream(fileName, FileMode.Open))
                using (var sr = new StreamReader(fs)) {
                key = sr.ReadLine();
            }
        } catch (Exception ex) {
            OnError(ResourceStrings.LookupString(-337269370), ex);
        }
        return key;
    }

    /// <summary>
    /// Hashes the StreamWriter-encoded bytes of Value, so equal Values give equal keys; a null pair
    /// gives null.
    /// </summary>
    public string GetPairKey(NamedPair omInfo) {
        if (omInfo is null) {
            return null;
        }
        using (var ms = new MemoryStream())
            using (var sw = new StreamWriter(ms)) {
            sw.Write(omInfo.Value);
            sw.Flush();
            // Rewinds after flushing so the hash reads the written bytes from the start.
            ms.Position = 0L;
            return HashHelper.ComputeSha256Base64(ms);
        }
    }

    private static string? GetLocalOmInfoFileName(string? id) {
        // With a null id, the first file whose name starts with a fixed prefix is taken; otherwise
        // the name without extension must equal id.
        var filter = id == null
                          ? (FileInfo c) => c.Name.StartsWith(ResourceStrings.LookupString(-337292747))
                          : (Func<FileInfo, bool>)((FileInfo c) => {
            var fileName = Path.GetFileNameWithoutExtension(c.Name);
            return fileName.Equals(id);
        }
    );

        FileInfo? fileInfo = null;
        try {
            var dirInfo = OmInfosLocalBasePath;
            var files = dirInfo.GetFiles().Where(filter);
            // SingleOrDefault throws when two files match an id; the catch reports it and null is
            // returned.
            fileInfo = id == null ? files.FirstOrDefault() : files.SingleOrDefault();
        } catch (Exception ex) {
            OnError(ResourceStrings.LookupString(-337292673), ex);
        }
        return fileInfo?.FullName;
    }

    /// <summary>
    /// Rebuilt on each access from the app-data folder, a fixed segment and the current logPath.
    /// </summary>
    private static DirectoryInfo OmInfosLocalBasePath
        => FileSystemHelpers.CreateFolder(FileSystemHelpers.JoinPath(new[] { FileSystemHelpers.EnsureAppDataFolder(), ResourceStrings.LookupString(-337269289), logPath }));
}
