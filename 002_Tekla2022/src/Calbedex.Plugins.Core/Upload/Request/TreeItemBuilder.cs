/*
 * Builds one PluginWeb_TreeItem through chained setters that each return the builder, and Build
 * hands back that same wrapped instance rather than a copy. RefreshSelectionState derives the
 * item's selection, indeterminate flag and right-side count by comparing how many children are
 * selected with FileCount. It must therefore run after the children and FileCount are in place.
 * ApplyRightSideIcon marks the item only when one of its children's ids is in a given set.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TreeItemBuilder
{
    private readonly PluginWeb_TreeItem _treeItem;

    public TreeItemBuilder()
    {
        _treeItem = new PluginWeb_TreeItem();
    }

    public TreeItemBuilder(string id, string label)
    {
        _treeItem = new PluginWeb_TreeItem() { Id = id, Label = label };

    }

    /// <summary>
    /// Icon class names that callers can pass to SetIconClass; they are public static fields rather
    /// than constants, so any code can reassign them.
    /// </summary>
    public static string TextValueOne = "IFC_ICON_CSS";
    public static string TextValueTwo = "FOLDER_ICON_CSS";
    public static string TextValueThree = "WARNING_ICON_CSS";
    public static string TextValueFour = "EMPTY_ICON_CSS";
    public static string TextValueFive = "ERROR_ICON_CSS";

    public TreeItemBuilder AssignNewId()
    {
        // A fresh random GUID string replaces any id already set, including one given to the
        // constructor.
        _treeItem.Id = Guid.NewGuid().ToString();

        return this;
    }

    public TreeItemBuilder SetId(string id)
    {
        _treeItem.Id = id;
        return this;
    }

    public TreeItemBuilder SetParentId(string parentId)
    {
        _treeItem.ParentId = parentId;
        return this;
    }

    public TreeItemBuilder SetIconClass(string iconClass)
    {
        _treeItem.IconClass = iconClass;
        return this;
    }

    public TreeItemBuilder SetLabel(string label)
    {
        _treeItem.Label = label;
        return this;
    }

    public TreeItemBuilder SetRightSideLabel(string rightSideLabel)
    {
        _treeItem.RightSideLabel = rightSideLabel;
        return this;
    }

    public TreeItemBuilder SetStartExpanded(bool isExpanded)
    {
        _treeItem.StartExpanded = isExpanded;
        return this;
    }

    public TreeItemBuilder SetIsSelected(bool isSelected)
    {
        _treeItem.IsSelected = isSelected;
        return this;
    }

    public TreeItemBuilder SetIsIndeterminate(bool isIndeterminate)
    {
        _treeItem.IsIndeterminate = isIndeterminate;
        return this;
    }

    public TreeItemBuilder SetIsHidden(bool isHidden)
    {
        _treeItem.IsHidden = isHidden;
        return this;
    }

    public TreeItemBuilder SetIsFolder(bool isFolder)
    {
        _treeItem.IsFolder = isFolder;
        return this;
    }

    public TreeItemBuilder SetNotSelectable(bool notSelectable)
    {
        _treeItem.NotSelectable = notSelectable;
        return this;
    }

    public TreeItemBuilder SetIsNotExpandable(bool isNotExpandable)
    {
        _treeItem.IsNotExpandable = isNotExpandable;
        return this;
    }

    /// <summary>
    /// Adds to the current Children list; after SetChildren that is the caller's own list, so the
    /// caller sees the addition too.
    /// </summary>
    public TreeItemBuilder AddChild(PluginWeb_TreeItem child)
    {
        _treeItem.Children.Add(child);
        return this;
    }

    public TreeItemBuilder SetChildren(List<PluginWeb_TreeItem> children)
    {
        // Stores the given list by reference without copying it.
        _treeItem.Children = children;
        return this;
    }

    /// <summary>
    /// Example with FileCount 3: three selected children give IsSelected true, IsIndeterminate
    /// false and RightSideLabel "3". Two give false, true and "2". None give false and false, and
    /// RightSideLabel keeps its earlier value. Children must be non-null, since the LINQ counts
    /// throw on a null source.
    /// </summary>
    public TreeItemBuilder RefreshSelectionState()
    {
        // A FileCount of 0 always leaves the item unselected.
        if (PluginHasUploadedFilesChildCountGreater0_Summary() && PluginHasUploadedFilesChildCount() == _treeItem.FileCount)
            _treeItem.IsSelected = true;
        else
            _treeItem.IsSelected = false;

        PluginSelectedChildCount();
        PluginSelectedChildCount_Summary();

        return this;
    }

    public TreeItemBuilder ApplyRightSideIcon(HashSet<string> allowedIds, string rightSideIcon, string rightSideIconToolTip)
    {
        // A null Children list, or no child id in the set, leaves any earlier icon and tooltip
        // untouched.
        if (_treeItem.Children != null && _treeItem.Children.Any(child => allowedIds.Contains(child.Id)))
        {
            _treeItem.RightSideIcon = rightSideIcon;
            _treeItem.RightSideIconToolTip = rightSideIconToolTip;
        }

        return this;
    }

    public PluginWeb_TreeItem Build()
    {
        return _treeItem;
    }

    private TreeItemBuilder PluginSelectedChildCount_Summary()
    {
        int plugins_num = _treeItem.Children.Count(p => p.IsSelected);

        // A zero count returns early, so a label set earlier through SetRightSideLabel survives.
        if (plugins_num == 0)
            return this;

        _treeItem.RightSideLabel = plugins_num.ToString();

        return this;
    }

    private TreeItemBuilder PluginSelectedChildCount()
    {
        int number_of_uploaded_files = PluginHasUploadedFilesChildCount();
        // True only when some but not all files are selected; a count above FileCount also gives
        // false.
        _treeItem.IsIndeterminate = number_of_uploaded_files > 0 && number_of_uploaded_files < _treeItem.FileCount;

        return this;
    }

    private bool PluginHasUploadedFilesChildCountGreater0_Summary()
    {
        return _treeItem.FileCount > 0;
    }

    private int PluginHasUploadedFilesChildCount()
    {
        return _treeItem.Children.Count(item => item.IsSelected);
    }
}
