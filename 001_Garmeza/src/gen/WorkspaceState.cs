/*
 * Mutable container for a model id registry, string properties, export packages and a label, with
 * a reset that returns all of them to their initial state.
 */
using System.Collections.Generic;

public sealed class WorkspaceState
{
	public ModelIdRegistry State = new ModelIdRegistry();

	public Dictionary<string, string> Properties = new Dictionary<string, string>();

	public List<ExportPackage> Items = new List<ExportPackage>();

	public string Label = string.Empty;

	/// <summary>
	/// State and Properties get new instances, so references taken earlier keep the old contents;
	/// Items keeps its list instance, and each package is disposed before the list is emptied.
	/// </summary>
	public void Reset()
	{
		State = new ModelIdRegistry();
		Properties = new Dictionary<string, string>();
		Label = string.Empty;
		foreach (ExportPackage item in Items)
		{
			item.Dispose();
		}
		Items.Clear();
	}
}
