/*
 * Holds one project tree entry as mutable fields and exposes them again through IProjectView and
 * IIdentifierProvider under other names: the name as project code, the children as phases, the
 * category as field type and the extra properties as properties. Both lists are null until set.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

/// <summary>
/// A node of the project tree.
/// </summary>
internal sealed class ProjectNode : IProjectView, IIdentifierProvider
{
    private long id;

    private FieldKind category;

    private List<KeyValueStringString> extraProperties;

    private List<ResourceKind> children;

    private int sortOrder;

    public long GetId()
    {
        return this.id;
    }

    public void SetId(long value)
    {
        this.id = value;
    }

    public string Name { get; set; }

    public FieldKind GetCategory()
    {
        return this.category;
    }

    public void SetCategory(FieldKind value)
    {
        this.category = value;
    }

    public List<KeyValueStringString> GetExtraProperties()
    {
        return this.extraProperties;
    }

    public void SetExtraProperties(List<KeyValueStringString> value)
    {
        this.extraProperties = value;
    }

    public List<ResourceKind> GetChildren()
    {
        return this.children;
    }

    public void SetChildren(List<ResourceKind> value)
    {
        this.children = value;
    }

    public int GetSortOrder()
    {
        return this.sortOrder;
    }

    public void SetSortOrder(int value)
    {
        this.sortOrder = value;
    }

    public string GetProjectCode()
    {
        return this.Name;
    }

    /// <summary>
    /// The long id is cast to LongId, so a node never given an id yields the value for 0.
    /// </summary>
    public LongId GetIdentifier()
    {
        return (LongId)this.GetId();
    }

    public List<ResourceKind> GetPhases()
    {
        // Returns the stored list itself, so changes made by the caller show up in the node.
        return this.GetChildren();
    }

    public FieldKind GetFieldType()
    {
        return this.GetCategory();
    }

    public bool IsEditable()
    {
        // Every node reports itself as editable, whatever its field values.
        return true;
    }

    public List<KeyValueStringString> GetProperties()
    {
        return this.GetExtraProperties();
    }
}
