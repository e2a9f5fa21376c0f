using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The box data of an upload as a plug-in context (the box counterpart of DrawingSet): the model nodes,
/// the property entries and the property drafts of the box (Merger.Merge joins two of them).
/// </summary>
internal sealed class BoxDataHolder : IPluginContext
{
    private List<IProjectEntry> entries = new List<IProjectEntry>();

    public List<ModelNode2> Nodes = new List<ModelNode2>();

    public List<PropertyDraft> Drafts = new List<PropertyDraft>();

    public List<IProjectEntry> GetEntries()
    {
        return entries;
    }

    public int GetCount(LongId id)
    {
        return ((Row)(object)GetEntries().FirstOrDefault((IProjectEntry entry) => (long)entry.GetContext() == (long)id))?.GetCount() ?? (-1);
    }

    public bool HasItems()
    {
        return Nodes.Count > 0;
    }

    public List<IProjectSelection> GetServices()
    {
        return Drafts.Cast<IProjectSelection>().ToList();
    }
}
