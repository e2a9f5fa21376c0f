/*
 * Detects control characters in strings and derives file names through System.IO.Path;
 * HasControlChar simply delegates to TryGetFirstControlChar.
 */
using System;
using System.Linq;
using System.IO;

internal static class TextHelper
{
    public static bool TryGetFirstControlChar(string value, out char? controlChar)
    {
        // The string is scanned twice, by Any and then First; a null value throws
        // ArgumentNullException.
        if (!value.Any(new Func<char, bool>(char.IsControl)))
        {
            controlChar = default(char?);
            return false;
        }
        controlChar = new char?(value.First(new Func<char, bool>(char.IsControl)));
        return true;
    }

    public static bool HasControlChar(string value)
    {
        char? controlChar;
        return TextHelper.TryGetFirstControlChar(value, out controlChar);
    }

    public static string GetBaseName(string value)
    {
        string text = value;
        if (Path.HasExtension(value))
        {
            int dotIndex = value.LastIndexOf('.');
            // When a space follows the last dot, as in "a. b", the value is kept whole; otherwise
            // "dir/report.txt" becomes "report", dropping the directory too.
            if (value.Length <= dotIndex || value[dotIndex + 1] != ' ')
            {
                text = Path.GetFileNameWithoutExtension(value);
            }
        }
        return text;
    }

    public static string WithExtension(string value, string extension)
    {
        // Path.ChangeExtension accepts the extension with or without its dot, and a null extension
        // removes it.
        return Path.ChangeExtension(value, extension);
    }
}
