/*
 * Holds a DrawingStyle list and a Measurement list; the setters store the given list references
 * and the getters return them.
 */
using System.Collections.Generic;

public sealed class ModelCollections
{
	private List<DrawingStyle> _items;
	private List<Measurement> _folders;

	public List<DrawingStyle> GetItems()
	{
		return _items;
	}

	public void SetItems(List<DrawingStyle> items)
	{
		_items = items;
	}

	public List<Measurement> GetFolders()
	{
		return _folders;
	}

	public void SetFolders(List<Measurement> folders)
	{
		_folders = folders;
	}
}
