/*
 * Holds one project entry's id, name, owner, key/value list, view list and count, and exposes them
 * through the IProjectEntry and IContextProvider methods. The interface methods forward to the
 * plain accessors: GetContext converts the id to LongId, GetEntryOptions returns the owner,
 * GetEntryProperties returns the key/value list, and IsEntryEnabled returns true.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

internal sealed class Row : IProjectEntry, IContextProvider
{
    private long _id;

    private string _name;

    private PropertyKind _owner;

    /// <summary>
    /// The lists are stored and returned by reference, so changes a caller makes to a list it
    /// passed in or got back show up in the row.
    /// </summary>
    private List<KeyValueStringString> _keyValues;

    private List<ViewKind> _items;

    private int _count;

    public long GetId() => _id;

    public void SetId(long id) => _id = id;

    public string Name { get => _name; set => _name = value; }

    public PropertyKind GetOwner() => _owner;

    public void SetOwner(PropertyKind owner) => _owner = owner;

    public List<KeyValueStringString> GetKeyValues()
    {
        return _keyValues;
    }

    public void SetKeyValues(List<KeyValueStringString> keyValues)
    {
        _keyValues = keyValues;
    }

    public List<ViewKind> GetItems() => _items;

    public void SetItems(List<ViewKind> items) => _items = items;

    public int GetCount() => _count;

    public void SetCount(int count) => _count = count;

    public string GetEntryName()
    {
        return Name;
    }

    public LongId GetContext()
    {
        return (LongId)GetId();
    }

    public List<ViewKind> GetEntryItems()
    {
        return GetItems();
    }

    public PropertyKind GetEntryOptions()
    {
        return GetOwner();
    }

    public bool IsEntryEnabled()
    {
        return true;
    }

    public List<KeyValueStringString> GetEntryProperties()
    {
        return GetKeyValues();
    }
}
