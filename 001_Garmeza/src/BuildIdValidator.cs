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
			string text = value.Trim();
			int length = text.Length;
			if (length < 5 || length > 12 || !text.Contains("~") || !text.Contains("."))
			{
				result = false;
			}
			else
			{
				int num = text.LastIndexOf('~');
				int num2 = text.LastIndexOf('.');
				int num3 = length - num2 - 1;
				if (num >= num2 || Math.Abs(num - num2) < 1 || num < 1 || num > 6 || num2 > 8 || num3 < 1 || num3 > 3)
				{
					result = false;
				}
				else
				{
					foreach (char c in text.Substring(num + 1, num2 - num - 1).ToCharArray())
					{
						bool flag = !char.IsDigit(c);
						if (flag)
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
