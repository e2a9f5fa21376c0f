/// <summary>
/// Holds a mutable numeric id and a name behind plain property accessors.
/// </summary>
internal sealed class IdentifiedItem
{
	private long id;

	private string name;

	public long Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
}
