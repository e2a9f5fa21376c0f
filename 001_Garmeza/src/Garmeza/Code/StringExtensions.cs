/*
 * Extension and static helpers for strings, used to normalize keys and names, title-case text,
 * trim, join, parse integers and clean file names.
 */
using System;
using System.Linq;
using System.IO;

internal static class StringExtensions
{
    /// <summary>
    /// This method and ToNormalizedName both delegate to SortKeys.ToSortKey, so their results are
    /// identical.
    /// </summary>
    public static string ToNormalizedKey(this string value)
    {
        return SortKeys.ToSortKey(value);
    }

    public static string ToNormalizedName(this string value)
    {
        return SortKeys.ToSortKey(value);
    }

    /// <summary>
    /// Uppercases the first letter after the start or after whitespace and leaves every other
    /// character as it is. For example, "hELLO" becomes "HELLO".
    /// </summary>
    public static string ToTitleCase(this string str)
    {
        string result;
        if (str == null)
        {
            result = null;
        }
        else
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            bool atWordStart = true;
            string chars = str;
            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                // A non-letter at a word start keeps the flag set, so the next letter is
                // capitalized. For example, "3d model" becomes "3D Model".
                if (atWordStart && char.IsLetter(c))
                {
                    stringBuilder.Append(char.ToUpper(c));
                    atWordStart = false;
                }
                else
                {
                    stringBuilder.Append(c);
                }
                if (char.IsWhiteSpace(c))
                {
                    atWordStart = true;
                }
            }
            result = stringBuilder.ToString();
        }
        return result;
    }

    /// <summary>
    /// Returns null for null, empty or whitespace-only input, and otherwise returns the trimmed
    /// text.
    /// </summary>
    public static string TrimToNull(this string input)
    {
        if (input != null)
        {
            input = input.Trim();
        }
        string result;
        if (!string.IsNullOrEmpty(input))
        {
            result = input;
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Skips nulls and items whose ToString is null or empty, but keeps whitespace. For example,
    /// (", ", "a", null, "", 5) gives "a, 5".
    /// </summary>
    public static string JoinNonEmpty(string separator, params object[] args)
    {
        return string.Join(separator, args.Where(delegate (object x)
        {
            string text = null;
            if (x != null)
            {
                text = x.ToString();
            }
            return !string.IsNullOrEmpty(text);
        }));
    }

    /// <summary>
    /// int.TryParse fails on null, non-numeric or out-of-range text, and each of those cases
    /// returns null.
    /// </summary>
    public static int? ToNullableInt(this string str)
    {
        int value;
        int? result;
        if (int.TryParse(str, out value))
        {
            result = new int?(value);
        }
        else
        {
            result = default(int?);
        }
        return result;
    }

    public static string RemoveInvalidFileNameChars(this string file)
    {
        string result;
        if (file == null)
        {
            result = string.Empty;
        }
        else
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Splitting on every invalid character and concatenating the pieces deletes those
            // characters. The invalid set comes from the platform's Path rules.
            result = string.Concat(file.Split(invalidFileNameChars));
        }
        return result;
    }
}
