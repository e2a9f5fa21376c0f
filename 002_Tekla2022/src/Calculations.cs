using System;
using System.Security.Cryptography;
using System.Text;

internal static class HashHelper
{
    private static readonly MD5 md5 = MD5.Create();

    public static string ComputeSaltedHash(string value, byte[] salt)
    {
        if (salt == null)
        {
            return value;
        }

        var valueBytes = Encoding.UTF8.GetBytes(value);
        var bytes = new byte[salt.Length + valueBytes.Length];
        salt.CopyTo(bytes, 0);
        valueBytes.CopyTo(bytes, salt.Length);

        lock (md5)
        {
            return Convert.ToBase64String(md5.ComputeHash(bytes)).TrimEnd('=');
        }
    }

    public static string ComputeSaltedHash(string value, string salt)
    {
        var valueBytes = Encoding.UTF8.GetBytes(value);
        var saltBytes = Encoding.UTF8.GetBytes(salt);
        var bytes = new byte[valueBytes.Length + saltBytes.Length];
        valueBytes.CopyTo(bytes, 0);
        saltBytes.CopyTo(bytes, valueBytes.Length);

        return Hashing.ComputeMd5Base64(bytes).TrimEnd('=');
    }

    public static string HashIfNeeded(string value, string salt, byte[] bytes)
    {
        if (bytes == null)
        {
            bytes = Encoding.UTF8.GetBytes(salt);
        }

        if (!value.Contains(StringPool.GetString(744360157)))
        {
            return value;
        }

        return ComputeSaltedHash(value, bytes);
    }

    public static string BytesToHex(byte[] bytes)
    {
        var sb = new StringBuilder();
        for (var i = 0; i < bytes.Length; ++i)
        {
            sb.Append(bytes[i].ToString(StringPool.GetString(744360149)));
        }

        return sb.ToString();
    }
}
