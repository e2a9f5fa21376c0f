internal sealed class CaseConverter
{
	public string DecapitalizeOne(string value)
	{
		return Decapitalize(value);
	}

	public string DecapitalizeTwo(string value)
	{
		return Decapitalize(value);
	}

	public string DecapitalizeThree(string value)
	{
		return Decapitalize(value);
	}

	public string DecapitalizeFour(string value)
	{
		return Decapitalize(value);
	}

	//Lowers the first letter, unless the text is a single character or its second letter is upper case
	public static string Decapitalize(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}

		if (value.Length <= 1 || char.IsUpper(value, 1))
		{
			return value;
		}

		return value.Substring(0, 1).ToLower() + value.Substring(1);
	}
}
