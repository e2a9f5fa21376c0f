using System;
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Creates tree items in a more fluent way.
/// </summary>
internal sealed class TreeItemBuilder
{
    private readonly PluginWeb_TreeItem _treeItem;

    public TreeItemBuilder()
    {
        _treeItem = new PluginWeb_TreeItem();
    }

    public TreeItemBuilder(string id, string label)
    {
        _treeItem = new PluginWeb_TreeItem 
        {
            Id = id,
            Label = label
        };
    }

    public static string FolderIconKey = StringTable.Get(-260646506);
    public static string FileIconKey = StringTable.Get(-260646564);
    public static string RootLabelKey = StringTable.Get(-260646581);
    public static string SelectedClassKey = StringTable.Get(-260646538);
    public static string HiddenClassKey = StringTable.Get(-260646557);

    public TreeItemBuilder WithNewId()
    {
        // Generate a new Guid and give to this tree item
        this._treeItem.Id = Guid.NewGuid().ToString();
        return this;
    }

    public TreeItemBuilder WithId(string id)
    {
        this._treeItem.Id = id;
        return this;
    }

    public TreeItemBuilder WithParentId(string parentId)
    {
        this._treeItem.ParentId = parentId;
        return this;
    }

    public TreeItemBuilder WithIconClass(string iconClass)
    {
        this._treeItem.IconClass = iconClass;
        return this;
    }

    public TreeItemBuilder WithLabel(string label)
    {
        this._treeItem.Label = label;
        return this;
    }

    public TreeItemBuilder WithRightSideLabel(string rightSideLabel)
    {
        this._treeItem.RightSideLabel = rightSideLabel;
        return this;
    }

    public TreeItemBuilder WithStartExpanded(bool startExpanded)
    {
        this._treeItem.StartExpanded = startExpanded;
        return this;
    }

    public TreeItemBuilder WithSelected(bool isSelected)
    {
        this._treeItem.IsSelected = isSelected;
        return this;
    }

    public TreeItemBuilder WithIndeterminate(bool isIndeterminate)
    {
        this._treeItem.IsIndeterminate = isIndeterminate;
        return this;
    }

    public TreeItemBuilder WithHidden(bool isHidden)
    {
        this._treeItem.IsHidden = isHidden;
        return this;
    }

    public TreeItemBuilder WithFolder(bool hasChildFolder)
    {
        this._treeItem.IsFolder = hasChildFolder;
        return this;
    }

    public TreeItemBuilder WithNotSelectable(bool notSelectable)
    {
        this._treeItem.NotSelectable = notSelectable;
        return this;
    }

    public TreeItemBuilder WithNotExpandable(bool isNotExpandable)
    {
        this._treeItem.IsNotExpandable = isNotExpandable;
        return this;
    }

    public TreeItemBuilder AddChild(PluginWeb_TreeItem subItem)
    {
        this._treeItem.Children.Add(subItem);
        return this;
    }

    public TreeItemBuilder WithChildren(List<PluginWeb_TreeItem> subItems)
    {
        this._treeItem.Children = subItems;
        return this;
    }

    public TreeItemBuilder ApplyDefaults()
    {
        SetSelectedSelfStatus();
        SetIndeterminateSelfStatus();
        SetSelectedRightSideLabel();

        return this;
    }

    public TreeItemBuilder WithSelectionMatch(HashSet<string> existingRevitModelPaths, string rightSideIcon, string rightSideIconTooltip)
    {
        if (_treeItem.Children == null || _treeItem.Children.Any(item => existingRevitModelPaths.Contains(item.Id)) == false)
        {
            return this;
        }

        _treeItem.RightSideIcon = rightSideIcon;
        _treeItem.RightSideIconToolTip = rightSideIconTooltip;
        return this;
    }

    public PluginWeb_TreeItem Build()
    {
        return this._treeItem;
    }

    private TreeItemBuilder SetSelectedSelfStatus()
    {
        this._treeItem.IsSelected = this.HasFiles() && this.GetSelectedFilesCountFromChildren() == this._treeItem.FileCount;
        return this;
    }

    private TreeItemBuilder SetIndeterminateSelfStatus()
    {
        var selectedFilesCout = this.GetSelectedFilesCountFromChildren();

        this._treeItem.IsIndeterminate = selectedFilesCout > 0 && selectedFilesCout < this._treeItem.FileCount;

        return this;
    }

    private bool HasFiles()
    {
        return this._treeItem.FileCount > 0;
    }

    private TreeItemBuilder SetSelectedRightSideLabel()
    {
        var selectedFilesCount = this._treeItem.Children.Count(item => item.IsSelected == true);

        if (selectedFilesCount > 0)
        {
            this._treeItem.RightSideLabel = selectedFilesCount.ToString();
        }

        return this;
    }

    private int GetSelectedFilesCountFromChildren()
    {
        return this._treeItem.Children.Count(item => item.IsSelected == true);
    }
}
