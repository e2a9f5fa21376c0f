using Calbedex.Plugins.Core.Shared.Models;

/// <summary>
/// A layer (collection) of the CAD data that the upload reads: its name and guid, and the number
/// that BuildRecordEntries parses into the file's sort order.
/// </summary>
public sealed class Layer : Plugin_AbstractData
{
	private string number;

	public string GetNumber()
	{
		return number;
	}
}
