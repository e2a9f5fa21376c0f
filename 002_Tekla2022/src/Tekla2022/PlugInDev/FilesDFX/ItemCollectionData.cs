/*
 * Holds a replaceable sequence of PluginStateData, starting empty, and exposes the subset whose
 * IsStateSatisfied returns true. SetItems stores the given reference, and the filter runs lazily
 * on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemCollectionData : Calbedex.Plugins.Core.Shared.Models.Plugin_AbstractData
{
    public IEnumerable<PluginStateData> GetItems()
    {
        return items;
    }

    private IEnumerable<PluginStateData> items = new List<PluginStateData>();

    public void SetItems(IEnumerable<PluginStateData> list)
    {
        items = list;
    }

    public IEnumerable<PluginStateData> GetVisibleItems()
    {
        return GetItems().Where((PluginStateData item) => item.IsStateSatisfied());
    }
}
