/*
 * Decides whether a trimmed name has the shape of a short file name: a stem, a tilde, only digits
 * up to the last dot, then an extension of one to three characters.
 */
using System;

internal sealed class ShortFileNameValidator
{
    public static bool IsShortFileName(string partName)
    {
        if (string.IsNullOrWhiteSpace(partName))
        {
            return false;
        }
        string trimmed = partName.Trim();
        int length = trimmed.Length;
        if (length < 5 || length > 12 || 
            !trimmed.Contains(StringPool.GetString(744480485)) || 
            !trimmed.Contains(StringPool.GetString(744419730)))
        {
            return false;
        }
        int tildeIndex = trimmed.LastIndexOf('~');
        int dotIndex = trimmed.LastIndexOf('.');
        int extensionLength = length - dotIndex - 1;
        // For example, "PROGRA~1.EXE" has length 12, tilde at 6, dot at 8 and extension length 3,
        // so it passes these checks.
        if (tildeIndex >= dotIndex || 
            Math.Abs(tildeIndex - dotIndex) < 1 || 
            tildeIndex < 1 || tildeIndex > 6 || 
            dotIndex > 8 || 
            extensionLength < 1 || extensionLength > 3)
        {
            return false;
        }
        // The characters between the last tilde and the last dot, "1" in that example, must all be
        // digits.
        char[] digits = trimmed.Substring(tildeIndex + 1, dotIndex - tildeIndex - 1).ToCharArray();
        foreach (char c in digits)
        {
            if (!char.IsDigit(c))
            {
                return false;
            }
        }
        return true;
    }
}
