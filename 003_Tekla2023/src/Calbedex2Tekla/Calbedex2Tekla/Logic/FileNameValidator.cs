/*
 * Accepts a trimmed name of 5 to 12 characters shaped as a one- to six-character stem, a tilde,
 * only digits, a dot and a one- to three-character extension, judged by the last tilde and last
 * dot. Anything else, including null or blank input, returns false rather than throwing.
 */
using System;

internal sealed class FileNameValidator
{
    public static bool IsValidFileName(string fileName)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return false;
        }

        string trimmed = fileName.Trim();
        int length = trimmed.Length;
        if (length < 5 || length > 12 || !trimmed.Contains(StringTable.GetString(-260632791)) || !trimmed.Contains(StringTable.GetString(-260693922)))
        {
            return false;
        }

        int tildeIndex = trimmed.LastIndexOf('~');
        int dotIndex = trimmed.LastIndexOf('.');
        int extensionLength = length - dotIndex - 1;
        if (tildeIndex >= dotIndex || Math.Abs(tildeIndex - dotIndex) < 1 || tildeIndex < 1 || tildeIndex > 6 || dotIndex > 8 || extensionLength < 1 || extensionLength > 3)
        {
            return false;
        }

        // For AB~1.TXT the tilde is at 2 and the dot at 4, leaving the single digit 1 to check; a
        // tilde right before the dot leaves an empty span, which passes.
        foreach (char character in trimmed.Substring(tildeIndex + 1, dotIndex - tildeIndex - 1).ToCharArray())
        {
            if (!char.IsDigit(character))
            {
                return false;
            }
        }

        return true;
    }
}
