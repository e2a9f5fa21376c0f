/*
 * Accepts a trimmed string of 5 to 12 characters shaped as prefix, tilde, digits, dot and suffix,
 * so "ab~12.x" passes.
 */
using System;

internal sealed class BuildIdValidator
{
	public static bool IsValidBuildId(string value)
	{
		bool result;
		if (string.IsNullOrWhiteSpace(value))
		{
			result = false;
		}
		else
		{
			string trimmed = value.Trim();
			int length = trimmed.Length;
			if (length < 5 || length > 12 || !trimmed.Contains("~") || !trimmed.Contains("."))
			{
				result = false;
			}
			else
			{
				int tildeIndex = trimmed.LastIndexOf('~');
				int dotIndex = trimmed.LastIndexOf('.');
				int suffixLength = length - dotIndex - 1;
				// The tilde index must be 1 to 6 and before the dot, the dot index at most 8, and
				// the suffix one to three characters.
				if (tildeIndex >= dotIndex || Math.Abs(tildeIndex - dotIndex) < 1 || tildeIndex < 1 || tildeIndex > 6 || dotIndex > 8 || suffixLength < 1 || suffixLength > 3)
				{
					result = false;
				}
				else
				{
					// An empty span between the tilde and the dot still passes, so "ab~.x" is
					// valid.
					foreach (char c in trimmed.Substring(tildeIndex + 1, dotIndex - tildeIndex - 1).ToCharArray())
					{
						bool notDigit = !char.IsDigit(c);
						if (notDigit)
						{
							return false;
						}
					}
					result = true;
				}
			}
		}
		return result;
	}
}
