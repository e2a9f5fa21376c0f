/// <summary>
/// Holds a size and a code string through Get/Set pairs, without validation.
/// </summary>
public sealed class Reference
{
	private long size;

	private string code;

	public long GetSize()
	{
		return this.size;
	}

	public void SetSize(long value)
	{
		this.size = value;
	}

	public string GetCode()
	{
		return this.code;
	}

	public void SetCode(string value)
	{
		this.code = value;
	}
}
