/// <summary>
/// Holds four independent string values, each read and written through its own Get and Set pair
/// with no checks; a value that was never set reads as null.
/// </summary>
internal sealed class TextSettings
{
	private string firstValue;

	private string secondValue;

	private string thirdValue;

	private string fourthValue;

	public string GetFirstValue()
	{
		return firstValue;
	}

	public void SetFirstValue(string value)
	{
		firstValue = value;
	}

	public string GetSecondValue()
	{
		return secondValue;
	}

	public void SetSecondValue(string value)
	{
		secondValue = value;
	}

	public string GetThirdValue()
	{
		return thirdValue;
	}

	public void SetThirdValue(string value)
	{
		thirdValue = value;
	}

	public string GetFourthValue()
	{
		return fourthValue;
	}

	public void SetFourthValue(string value)
	{
		fourthValue = value;
	}
}
