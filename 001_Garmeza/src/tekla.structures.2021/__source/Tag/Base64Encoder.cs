using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Short keys for data: the SHA-256 hash of the data written in Base64. Equal data give equal keys, so the keys
/// name embedded blobs and outlines once (RenderWriter, DrawingLoader, PathText) and fingerprint files.
/// </summary>
internal static class Base64Encoder
{
    public static string Encode(byte[] data)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(data ?? new byte[0]));
        }
    }

    public static string Encode(string text)
    {
        return Encode(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    public static string EncodeStream(Stream stream)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(stream));
        }
    }

    public static string GetKey(byte[] data)
    {
        return Encode(data);
    }

    public static string GetKey(string text)
    {
        return Encode(text);
    }
}
