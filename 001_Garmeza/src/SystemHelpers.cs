using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// Small helpers on file names, paths and URLs, on the user's settings folder and disk, on timing, and on
/// the validation messages of an upload ("&lt;file id&gt;: [&lt;property id&gt;] text", see the upload validators).
/// </summary>
internal static class SystemHelpers
{
    private static readonly Regex FilePrefix = new Regex(@"^\s*(?<file>[^:\s]+)\s*:\s*(?<text>.*)$", RegexOptions.Singleline);

    private static readonly Regex KeyGroup = new Regex(@"^\s*\[(?<key>[^\]]+)\]\s*(?<text>.*)$", RegexOptions.Singleline);

    /// <summary> The name without its extension ("plan.dwg" gives "plan"); a name without extension is returned as it is. </summary>
    public static string StripSuffix(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name ?? string.Empty;
        }
        string extension = Path.GetExtension(name);
        return string.IsNullOrEmpty(extension) ? name : name.Substring(0, name.Length - extension.Length);
    }

    /// <summary> The name with its extension replaced by (or, without one, extended with) the given suffix. </summary>
    public static string ReplaceSuffix(string name, string suffix)
    {
        string stem = StripSuffix(name);
        if (string.IsNullOrEmpty(suffix))
        {
            return stem;
        }
        return stem + (suffix.StartsWith(".") ? suffix : "." + suffix);
    }

    /// <summary> The name with every character that a file name cannot hold replaced by '_'. </summary>
    public static string SanitizeFileName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name ?? string.Empty;
        }
        char[] invalid = Path.GetInvalidFileNameChars();
        return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray()).Trim();
    }

    /// <summary> A URL or path made of a base and further segments, joined with single '/'. </summary>
    public static string CombinePath(string basePath, string[] segments)
    {
        string result = (basePath ?? string.Empty).TrimEnd('/');
        foreach (string segment in segments ?? new string[0])
        {
            if (string.IsNullOrEmpty(segment))
            {
                continue;
            }
            result = result + "/" + segment.Trim('/');
        }
        return result;
    }

    /// <summary> The folder of the user's plugin settings (created when missing). </summary>
    public static string GetAppSettingsDirectory()
    {
        return FileSystemHelpers.EnsureAppDataFolder();
    }

    /// <summary> The size in bytes of the file, 0 when it does not exist. </summary>
    public static long GetFileSize(string path)
    {
        try
        {
            FileInfo info = new FileInfo(path);
            return info.Exists ? info.Length : 0L;
        }
        catch (Exception)
        {
            return 0L;
        }
    }

    /// <summary> The free bytes on the drive of the temporary folder (where exports are written), -1 when unknown. </summary>
    public static long GetFreeDiskSpace()
    {
        try
        {
            string root = Path.GetPathRoot(Path.GetTempPath());
            return string.IsNullOrEmpty(root) ? -1L : new DriveInfo(root).AvailableFreeSpace;
        }
        catch (Exception)
        {
            return -1L;
        }
    }

    /// <summary> The value at a dotted property path of an object ("Owner.Name"), null when a step is missing. </summary>
    public static object GetPropertyPath(object target, string propertyPath)
    {
        object current = target;
        foreach (string name in (propertyPath ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (current == null)
            {
                return null;
            }
            PropertyInfo property = current.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
            {
                current = property.GetValue(current, null);
                continue;
            }
            FieldInfo field = current.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null)
            {
                return null;
            }
            current = field.GetValue(current);
        }
        return current;
    }

    /// <summary> Runs the action and logs how long it took under the given name. </summary>
    public static void Measure(Action action, string name)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            action();
        }
        finally
        {
            stopwatch.Stop();
            Logger.LogDebug(name + ": " + stopwatch.ElapsedMilliseconds + " ms", null);
        }
    }

    /// <summary> Takes the leading "&lt;file id&gt;: " off a validation message (the id goes to fileName); other messages come back as they are. </summary>
    public static string TryRemoveMatch(string message, ref string fileName)
    {
        Match match = FilePrefix.Match(message ?? string.Empty);
        if (!match.Success)
        {
            return message;
        }
        fileName = match.Groups["file"].Value;
        return match.Groups["text"].Value;
    }

    /// <summary> Takes a leading "[&lt;property id&gt;] " off a validation message (the id goes to key); other messages come back as they are. </summary>
    public static string TryRemoveGroup(string message, ref string key)
    {
        Match match = KeyGroup.Match(message ?? string.Empty);
        if (!match.Success)
        {
            return message;
        }
        key = match.Groups["key"].Value;
        return match.Groups["text"].Value;
    }

    /// <summary> Whether the validation message is about one file ("&lt;file id&gt;: text"); if so, text is its message without the id. </summary>
    public static bool TryExtractMatch(string message, ref string text)
    {
        Match match = FilePrefix.Match(message ?? string.Empty);
        if (!match.Success)
        {
            return false;
        }
        text = match.Groups["text"].Value;
        return true;
    }
}
