/*
 * Decides whether a trimmed name has the shape of a shortened file name. It needs 5 to 12
 * characters, a last '~' at index 1 to 6 before the last '.', that dot at index 8 or lower, a 1 to
 * 3 character extension, and only digits between '~' and the dot. PROGRA~1.TXT passes.
 */
using System;

internal sealed class ShortFileNameValidator
{
    public static bool IsShortFileName(string partName)
    {
        // Null, empty and whitespace-only names return false before trimming.
        if (string.IsNullOrWhiteSpace(partName))
        {
            return false;
        }
        string text = partName.Trim();
        int length = text.Length;
        if (length < 5 || length > 12 || 
            !text.Contains(StringPool.GetString(744480485)) || 
            !text.Contains(StringPool.GetString(744419730)))
        {
            return false;
        }
        int num = text.LastIndexOf('~');
        int num2 = text.LastIndexOf('.');
        int num3 = length - num2 - 1;
        if (num >= num2 || 
            Math.Abs(num - num2) < 1 || 
            num < 1 || num > 6 || 
            num2 > 8 || 
            num3 < 1 || num3 > 3)
        {
            return false;
        }
        char[] array = text.Substring(num + 1, num2 - num - 1).ToCharArray();
        foreach (char c in array)
        {
            if (!char.IsDigit(c))
            {
                return false;
            }
        }
        return true;
    }
}
