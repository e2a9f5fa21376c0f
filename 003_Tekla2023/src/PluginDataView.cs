/*
 * Wraps one Plugin_AbstractData and builds a list entry for each file descriptor given. Each entry
 * holds the wrapped data, its descriptor and the descriptor's position as a string. The data's
 * Guid is read once, at construction.
 */
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Shared.Models;

internal sealed class PluginDataView
{
    private readonly string dataGuid;
    private readonly Plugin_AbstractData abstractData;

    public IReadOnlyList<ListEntry> Items;
    public bool IsReady;

    public PluginDataView(Plugin_AbstractData data, List<FileDescriptorBase> properties)
    {
        abstractData = data;
        // Stored now, so GetGuid keeps returning this value even if data.Guid later changes.
        dataGuid = data.Guid;
        Items = CreateEntries(properties);
    }

    private List<ListEntry> CreateEntries(List<FileDescriptorBase> properties)
    {
        // The index is zero-based, so the third descriptor gets the key "2". A null list throws
        // from Select.
        return properties.Select((t, i) => CreateEntry(t, i)).ToList();
    }

    public string GetGuid()
    {
        return dataGuid;
    }

    /// <summary>
    /// The data.
    /// </summary>
    /// <returns>The <see cref="Plugin_AbstractData"/>.</returns>
    public Plugin_AbstractData GetAbstractData()
    {
        return abstractData;
    }

    private ListEntry CreateEntry(FileDescriptorBase propertyInComponent, int i)
    {
        var wat = GetAbstractData();
        return new ListEntry(wat, propertyInComponent, i.ToString());
    }
}
