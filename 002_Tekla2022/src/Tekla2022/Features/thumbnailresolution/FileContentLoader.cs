/*
 * Reads a file, removes two pooled substrings from its text and wraps the rest between two other
 * pooled strings; a missing file gives an empty string.
 */
using System.IO;
using System;

internal static class FileContentLoader
{
    public static string LoadCleanedText(string path)
    {
        string result;
        try
        {
            if (!File.Exists(path))
            {
                string text = string.Empty;
                result = text;
            }
            else
            {
                string cleaned = File.ReadAllText(path).Replace(StringPool.GetString(744402684), string.Empty).Replace(StringPool.GetString(744402705), string.Empty);
                string wrapped = StringPool.GetString(744402741) + cleaned + StringPool.GetString(744402726);
                result = wrapped;
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged with the path and also turns into an empty string, so callers
            // cannot tell it apart from a missing file.
            Logger.LogFatal(StringPool.GetString(744402776) + path + StringPool.GetString(744402804), ex);
            result = string.Empty;
        }
        return result;
    }
}
