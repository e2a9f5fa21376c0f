/// <summary>
/// A mutable pair of string Key and Value with plain get and set accessors.
/// </summary>
internal sealed class KeyValueEntry
{
	public string Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
		}
	}

	public string Key
	{
		get
		{
			return this.key;
		}
		set
		{
			this.key = value;
		}
	}

	private string value;

	private string key;
}
