using System.Security.Cryptography;
using System.Text;
using System;

internal static class HashHelper2
{
    static MD5 md5 = MD5.Create();

    public static string ComputeHash(string artf, byte[] hash)
    {
        if (hash == null) return artf;

        var bytes = Encoding.UTF8.GetBytes(artf);
        var joined = new byte[hash.Length + bytes.Length];
        hash.CopyTo(joined, 0);
        bytes.CopyTo(joined, hash.Length);
        lock (md5)
        {
            var hash_ = Convert.ToBase64String(
                    md5.ComputeHash(joined)).TrimEnd('=');
            return hash_;
        }
    }

    public static string ComputeHash(string artf, string hash)
    {
        var bytes0 = Encoding.UTF8.GetBytes(artf);
        var bytes = Encoding.UTF8.GetBytes(hash);
        var joined = new byte[bytes0.Length + bytes.Length];
        bytes0.CopyTo(joined, 0);
        bytes.CopyTo(joined, bytes0.Length);
        return Base64Encoder.GetKey(joined).TrimEnd('=');
    }

    public static string HashIfNeeded(string artf, string uri_path, byte[] hash)
    {
        if (hash == null)
        {
            hash = Encoding.UTF8.GetBytes(uri_path);
        }

        if (!artf.Contains(ResourceStrings.LookupString(-337329153))) return artf;

        return ComputeHash(artf, hash);
    }

    public static string ToHex(byte[] hash_)
    {
        var hash_0 = new StringBuilder();
        for (int index = 0; index < hash_.Length; index++) hash_0.Append(hash_[index].ToString(ResourceStrings.LookupString(-337329161)));
        return hash_0.ToString();
    }
}
