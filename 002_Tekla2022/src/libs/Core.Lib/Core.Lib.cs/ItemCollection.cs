using System.Collections.Generic;

/// <summary>
/// Liste von Einträgen
/// </summary>
internal sealed class ItemCollection : List<EntryList>
{
	/// <summary>
	/// Methode zum Zusammenfügen aller Einträge
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public string JoinItems(int indent)
	{
		string result = string.Empty;
		foreach (EntryList entry in this)
		{
			result = result + entry.JoinEntries(indent) + StringPool.GetString(744416922);
		}
		return result;
	}
}
