using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encodes an authentication code with the nonce of a login request (LiveShareFixed.CreateSession): the base64 of the
/// SHA-256 of nonce and code (002's UserSessions.cs does the same with OtpGenerator.HashWithSalt).
/// </summary>
internal static class PasswordEncoder
{
    public static string HashWithNonce(string code, string nonce)
    {
        if (nonce == null)
        {
            return code;
        }
        using (SHA256 sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(nonce + code)));
        }
    }
}
