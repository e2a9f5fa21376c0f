/*
 * Computes SHA-256 digests and returns them as Base64, as URL-safe Base64, or as a string built
 * byte by byte with a pooled format. Each Base64 and URL-safe overload returns null for null
 * input. The text overload hashes UTF-8 bytes, while ComputeSha256Hex hashes ASCII bytes and has
 * no null check.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

internal sealed class TokenHasher
{
    private static string ToUrlSafe(string value)
	{
		// Replaces '+' with '-' and '/' with '_', then removes every occurrence of a pooled
		// string.
		return value.Replace('+', '-').Replace('/', '_').Replace(StringPool.GetString(744363011), string.Empty);
	}

	public static string ToUrlSafeHash(byte[] data)
	{
		bool flag = data == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = TokenHasher.ToUrlSafe(TokenHasher.ComputeSha256Base64(data));
		}
		return result;
	}

	public static string ToUrlSafeHash(Stream stream)
	{
		bool flag = stream == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = TokenHasher.ToUrlSafe(TokenHasher.ComputeSha256Base64(stream));
		}
		return result;
	}

	public static string ComputeSha256Base64(Stream stream)
	{
		bool flag = stream == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = Convert.ToBase64String(new SHA256CryptoServiceProvider().ComputeHash(stream));
		}
		return result;
	}

	public static string ComputeSha256Base64(byte[] data)
	{
		bool flag = data == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = Convert.ToBase64String(new SHA256CryptoServiceProvider().ComputeHash(data));
		}
		return result;
	}

	public static string ComputeSha256Base64(string text)
	{
		bool flag = text == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = TokenHasher.ComputeSha256Base64(Encoding.UTF8.GetBytes(text));
		}
		return result;
	}

	public static string ComputeSha256Hex(string text)
	{
		string result;
		using (SHA256 sha = SHA256.Create())
		{
			// ASCII encoding turns each non-ASCII character into '?', so such text hashes
			// differently than through the UTF-8 overload; null text throws from GetBytes.
			byte[] array = sha.ComputeHash(Encoding.ASCII.GetBytes(text));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				stringBuilder.Append(array[i].ToString(StringPool.GetString(744360149)));
			}
			result = stringBuilder.ToString();
		}
		return result;
	}
}
