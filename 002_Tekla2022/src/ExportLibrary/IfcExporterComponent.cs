/*
 * Base for sources holding a list of FilePluginBase items that subclasses set; ReadItems returns
 * that same list, or null if none was set.
 */
using System.Collections.Generic;

#nullable enable

public abstract class RowSource
{
    private List<FilePluginBase>? items;

    protected List<FilePluginBase> GetItems()
    {
        return this.items!;
    }

    protected void SetItems(List<FilePluginBase>? value)
    {
        this.items = value;
    }

    public List<FilePluginBase> ReadItems()
    {
        return this.GetItems();
    }
}
