/*
 * Groups a handle registry, a string property map, a name and a list of disposable file items,
 * which Reset returns to empty.
 */
using System.Collections.Generic;

public sealed class ModelWorkspace
{
	public HandleRegistry Model = new HandleRegistry();

	public Dictionary<string, string> Properties = new Dictionary<string, string>();

	public List<FileItem> Handles = new List<FileItem>();

	public string Name = string.Empty;

	public void Reset()
	{
		Model = new HandleRegistry();
		Properties = new Dictionary<string, string>();
		Name = string.Empty;
		// Each item is disposed before Clear, because after Clear the workspace holds no reference
		// to it.
		foreach (FileItem item in Handles)
		{
			item.Dispose();
		}
		Handles.Clear();
	}
}
