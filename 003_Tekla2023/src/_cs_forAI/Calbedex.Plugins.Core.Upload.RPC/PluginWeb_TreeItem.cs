/*
 * Plain data holder for one node of a tree shown in the plugin's web UI. Each item carries an id,
 * a parent id, display text, icon details and a set of display and selection flags. Nesting is
 * held twice: the Children list holds the subtree, and ParentId can also name the parent.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_TreeItem
    {
        string id;
        string parentId;
        string label;
        string rightSideLabel;
        string rightSideIcon;
        string rightSideIconColor;
        string rightSideIconToolTip;
        string iconClass;
        bool isHeader;
        bool isFolder;
        bool startExpanded;
        bool isHidden;
        bool isSelected;
        bool isIndeterminate;
        bool notSelectable;
        bool isNotExpandable;
        /// <summary>
        /// Starts as an empty list, so a new item can take children at once and FileCount returns
        /// 0. Setting Children to null makes FileCount throw a NullReferenceException.
        /// </summary>
        List<PluginWeb_TreeItem> children = new List<PluginWeb_TreeItem>();

        public string Id { get => id; set => id = value; }
        public string ParentId { get => parentId; set => parentId = value; }
        public string Label { get => label; set => label = value; }
        public string RightSideLabel { get => rightSideLabel; set => rightSideLabel = value; }
        public string RightSideIcon { get => rightSideIcon; set => rightSideIcon = value; }
        public string RightSideIconColor { get => rightSideIconColor; set => rightSideIconColor = value; }
        public string RightSideIconToolTip { get => rightSideIconToolTip; set => rightSideIconToolTip = value; }
        public string IconClass { get => iconClass; set => iconClass = value; }
        public bool IsHeader { get => isHeader; set => isHeader = value; }
        public bool IsFolder { get => isFolder; set => isFolder = value; }
        public bool StartExpanded { get => startExpanded; set => startExpanded = value; }
        public bool IsHidden { get => isHidden; set => isHidden = value; }
        public bool IsSelected { get => isSelected; set => isSelected = value; }
        public bool IsIndeterminate { get => isIndeterminate; set => isIndeterminate = value; }
        public bool NotSelectable { get => notSelectable; set => notSelectable = value; }
        public bool IsNotExpandable { get => isNotExpandable; set => isNotExpandable = value; }
        public List<PluginWeb_TreeItem> Children { get => children; set => children = value; }
        /// <summary>
        /// Counts only direct children, not deeper descendants. For example, a folder holding two
        /// subfolders of three items each returns 2, not 6.
        /// </summary>
        public int FileCount { get => Children.Count; }
    }
}
