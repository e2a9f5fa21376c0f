using System.Collections.Generic;

/// <summary>
/// A list of integer paths (ItemList): the input and output of the clipping and loop algorithms.
/// </summary>
[SchemaVersion(1)]
[Payload(new byte[] { 0, 1 })]
internal sealed class GroupList : List<ItemList>
{
	public GroupList()
	{
	}

	public GroupList(int capacity) : base(capacity)
	{
	}
}
