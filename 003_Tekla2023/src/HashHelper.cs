/*
 * Computes SHA-256 digests of byte arrays, streams and strings in three forms: standard Base64, a
 * Base64 variant with '+' and '/' swapped for '-' and '_', or a string built from each byte's
 * formatted value. A null input to the Base64 paths returns null instead of throwing. The URL-safe
 * forms wrap the Base64 ones and then strip one more substring.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class HashHelper
{
    private static string ToUrlSafe(string base64)
    {
        // Swapping '+' and '/' makes the digest usable in a URL path or query, and the last
        // Replace deletes every occurrence of a table string.
        return base64.Replace('+', '-').Replace('/', '_').Replace(StringTable.GetString(-260651569), string.Empty);
    }

    public static string ComputeUrlSafeHash(byte[] data)
    {
        if (data == null)
        {
            return null;
        }

        return ToUrlSafe(ComputeSha256Base64(data));
    }

    public static string ComputeUrlSafeHash(Stream stream)
    {
        if (stream == null)
        {
            return null;
        }

        return ToUrlSafe(ComputeSha256Base64(stream));
    }

    public static string ComputeSha256Base64(Stream stream)
    {
        if (stream == null)
        {
            return null;
        }

        SHA256CryptoServiceProvider sha = new SHA256CryptoServiceProvider();
        return Convert.ToBase64String(sha.ComputeHash(stream));
    }

    public static string ComputeSha256Base64(byte[] data)
    {
        if (data == null)
        {
            return null;
        }

        SHA256CryptoServiceProvider sha = new SHA256CryptoServiceProvider();
        return Convert.ToBase64String(sha.ComputeHash(data));
    }

    public static string ComputeSha256Base64(string text)
    {
        if (text == null)
        {
            return null;
        }

        return ComputeSha256Base64(Encoding.UTF8.GetBytes(text));
    }

    public static string ComputeHexDigest(string text)
    {
        using (SHA256 sha = SHA256.Create())
        {
            // ASCII turns every non-ASCII character into '?', so texts that differ only in such
            // characters hash the same here, unlike the UTF-8 string overload. A null text throws
            // rather than returning null.
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            byte[] hash = sha.ComputeHash(bytes);
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Each of the 32 hash bytes is appended using the table's format string.
                builder.Append(hash[i].ToString(StringTable.GetString(-260646631)));
            }

            return builder.ToString();
        }
    }
}
