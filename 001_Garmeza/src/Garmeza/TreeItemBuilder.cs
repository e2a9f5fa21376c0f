using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class TreeItemBuilder
{
    private readonly PluginWeb_TreeItem item;

    public TreeItemBuilder()
    {
        this.item = new PluginWeb_TreeItem();
    }

    public TreeItemBuilder(string id, string label)
    {
        this.item = new PluginWeb_TreeItem
        {
            Id = id,
            Label = label
        };
    }

    public static string LookupKeyOne = ResourceStrings.LookupString(-337329288);

    public static string LookupKeyTwo = ResourceStrings.LookupString(-337329230);

    public static string LookupKeyThree = ResourceStrings.LookupString(-337329243);

    public static string LookupKeyFour = ResourceStrings.LookupString(-337329256);

    public static string LookupKeyFive = ResourceStrings.LookupString(-337329267);

    public TreeItemBuilder WithNewId()
    {
        this.item.Id = Guid.NewGuid().ToString();
        return this;
    }

    public TreeItemBuilder WithId(string id)
    {
        this.item.Id = id;
        return this;
    }

    public TreeItemBuilder WithParentId(string parentId)
    {
        this.item.ParentId = parentId;
        return this;
    }

    public TreeItemBuilder WithIconClass(string iconClass)
    {
        this.item.IconClass = iconClass;
        return this;
    }

    public TreeItemBuilder WithLabel(string label)
    {
        this.item.Label = label;
        return this;
    }

    public TreeItemBuilder WithRightSideLabel(string rightSideLabel)
    {
        this.item.RightSideLabel = rightSideLabel;
        return this;
    }

    public TreeItemBuilder WithStartExpanded(bool startExpanded)
    {
        this.item.StartExpanded = startExpanded;
        return this;
    }

    public TreeItemBuilder WithIsSelected(bool isSelected)
    {
        this.item.IsSelected = isSelected;
        return this;
    }

    public TreeItemBuilder WithIsIndeterminate(bool isIndeterminate)
    {
        this.item.IsIndeterminate = isIndeterminate;
        return this;
    }

    public TreeItemBuilder WithIsHidden(bool isHidden)
    {
        this.item.IsHidden = isHidden;
        return this;
    }

    public TreeItemBuilder WithIsFolder(bool isFolder)
    {
        this.item.IsFolder = isFolder;
        return this;
    }

    public TreeItemBuilder WithNotSelectable(bool notSelectable)
    {
        this.item.NotSelectable = notSelectable;
        return this;
    }

    public TreeItemBuilder WithIsNotExpandable(bool isNotExpandable)
    {
        this.item.IsNotExpandable = isNotExpandable;
        return this;
    }

    public TreeItemBuilder AddChild(PluginWeb_TreeItem child)
    {
        this.item.Children.Add(child);
        return this;
    }

    public TreeItemBuilder WithChildren(List<PluginWeb_TreeItem> children)
    {
        this.item.Children = children;
        return this;
    }

    public TreeItemBuilder RefreshState()
    {
        this.UpdateIsSelected();
        this.UpdateIsIndeterminate();
        this.UpdateSelectedCountLabel();
        return this;
    }

    public TreeItemBuilder SetRightSideIconForIds(HashSet<string> ids, string icon, string toolTip)
    {
        if (this.item.Children != null && this.item.Children.Any(child => ids.Contains(child.Id)))
        {
            this.item.RightSideIcon = icon;
            this.item.RightSideIconToolTip = toolTip;
        }
        return this;
    }

    public PluginWeb_TreeItem Build()
    {
        return this.item;
    }

    private TreeItemBuilder UpdateSelectedCountLabel()
    {
        List<PluginWeb_TreeItem> children = this.item.Children;
        int selectedCount = children.Count(child => child.IsSelected);
        if (selectedCount > 0)
        {
            this.item.RightSideLabel = selectedCount.ToString();
        }
        return this;
    }

    private TreeItemBuilder UpdateIsSelected()
    {
        this.item.IsSelected = (this.HasFiles() && this.CountSelectedChildren() == this.item.FileCount);
        return this;
    }

    private TreeItemBuilder UpdateIsIndeterminate()
    {
        int selectedCount = this.CountSelectedChildren();
        this.item.IsIndeterminate = (selectedCount > 0 && selectedCount < this.item.FileCount);
        return this;
    }

    private bool HasFiles()
    {
        return this.item.FileCount > 0;
    }

    private int CountSelectedChildren()
    {
        List<PluginWeb_TreeItem> children = this.item.Children;
        return children.Count(child => child.IsSelected);
    }
}
