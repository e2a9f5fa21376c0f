/*
 * Describes one node of a tree shown in the plugin's web UI. It holds an identity and parent link,
 * display text and icons, and flags for header, folder, expansion, visibility and selection state.
 * Nodes nest through Children, which starts as an empty list.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_TreeItem
    {
        /// <summary>
        /// Id and ParentId are plain strings, and nothing here checks that the parent exists or is
        /// the node whose Children list holds this item.
        /// </summary>
        private string _id;
        private string _parentId;
        private string _label;
        private string _rightSideLabel;
        private string _rightSideIcon;
        private string _rightSideIconColor;
        private string _rightSideIconToolTip;
        private string _iconClass;
        private bool _isHeader;
        private bool _isFolder;
        private bool _startExpanded;
        private bool _isHidden;
        private bool _isSelected;
        private bool _isIndeterminate;
        private bool _notSelectable;
        private bool _isNotExpandable;
        /// <summary>
        /// Starts empty, so a new node reports a FileCount of zero; assigning null through Children
        /// makes FileCount throw.
        /// </summary>
        private List<PluginWeb_TreeItem> _children = new List<PluginWeb_TreeItem>();


        public string Id { get => this._id; set => this._id = value; }
        public string ParentId { get => this._parentId; set => this._parentId = value; }
        public string Label { get => this._label; set => this._label = value; }
        public string RightSideLabel { get => this._rightSideLabel; set => this._rightSideLabel = value; }
        public string RightSideIcon { get => this._rightSideIcon; set => this._rightSideIcon = value; }
        public string RightSideIconColor { get => this._rightSideIconColor; set => this._rightSideIconColor = value; }
        public string RightSideIconToolTip { get => this._rightSideIconToolTip; set => this._rightSideIconToolTip = value; }
        public string IconClass { get => this._iconClass; set => this._iconClass = value; }
        public bool IsHeader { get => this._isHeader; set => this._isHeader = value; }
        public bool IsFolder { get => this._isFolder; set => this._isFolder = value; }
        public bool StartExpanded { get => this._startExpanded; set => this._startExpanded = value; }
        public bool IsHidden { get => this._isHidden; set => this._isHidden = value; }
        public bool IsSelected { get => this._isSelected; set => this._isSelected = value; }
        public bool IsIndeterminate { get => this._isIndeterminate; set => this._isIndeterminate = value; }
        public bool NotSelectable { get => this._notSelectable; set => this._notSelectable = value; }
        public bool IsNotExpandable { get => this._isNotExpandable; set => this._isNotExpandable = value; }
        public List<PluginWeb_TreeItem> Children { get => this._children; set => this._children = value; }

        /// <summary>
        /// Counts direct children only, folders included: a node with two files and one subfolder
        /// holding five files reports 3.
        /// </summary>
        public int FileCount => this.Children.Count;
    }
}
