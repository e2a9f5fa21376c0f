/*
 * Hashes byte arrays, streams or strings with SHA-256 and returns Base64 text. The ComputeToken
 * overloads pass that Base64 through SanitizeBase64Url, while ComputeSha256Hex formats each hash
 * byte with a looked-up format string. Null input returns null, except in ComputeSha256Hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class HashHelper
{

    static string SanitizeBase64Url(string value)
    {
        // Replaces '+' with '-' and '/' with '_', then removes every occurrence of a string
        // fetched from ResourceStrings.
        return value.Replace('+', '-').Replace('/', '_').Replace(ResourceStrings.LookupString(-337322207), string.Empty);
    }
    public static string ComputeToken(byte[] value)
    {
        if (value == null)
        {
            return null;
        }
        return SanitizeBase64Url(ComputeSha256Base64(value));
    }
    public static string ComputeToken(System.IO.Stream stream)
    {
        if (stream == null)
        {
            return null;
        }
        return SanitizeBase64Url(ComputeSha256Base64(stream));
    }
    public static string ComputeSha256Base64(System.IO.Stream stream)
    {
        if (stream == null)
        {
            return null;
        }

        // ComputeHash reads from the stream's current position to its end, so callers must
        // position the stream first.
        using (SHA256CryptoServiceProvider hashProvider = new SHA256CryptoServiceProvider())
            return Convert.ToBase64String(hashProvider.ComputeHash(stream));
    }
    public static string ComputeSha256Base64(byte[] value)
    {
        if (value == null)
        {
            return null;
        }

        using (SHA256CryptoServiceProvider hashProvider = new SHA256CryptoServiceProvider())
            return Convert.ToBase64String(hashProvider.ComputeHash(value));
    }

    public static string ComputeSha256Base64(string value)
    {
        if (value == null)
        {
            return null;
        }

        // UTF-8 encoding means each non-ASCII character is hashed as its multi-byte form.
        return ComputeSha256Base64(Encoding.UTF8.GetBytes(value));
    }

    public static string ComputeSha256Hex(string input)
    {
        using (SHA256 sHA = SHA256.Create())
        {

            // ASCII encoding turns non-ASCII characters into '?', so such text hashes differently
            // than in the UTF-8 overload.
            byte[] array = sHA.ComputeHash(Encoding.ASCII.GetBytes(input));


            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < array.Length; i++)
            {
                // Each of the 32 digest bytes is appended in order using the looked-up format
                // string.
                stringBuilder.Append(array[i].ToString(ResourceStrings.LookupString(-337329161)));
            }

            return stringBuilder.ToString();
        }
    }

}
