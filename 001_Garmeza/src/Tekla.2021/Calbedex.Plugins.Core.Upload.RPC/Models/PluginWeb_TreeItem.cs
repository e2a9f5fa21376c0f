using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Represents an item in the upload sidebar tree
    /// </summary>
    public class PluginWeb_TreeItem
    {
        /// <summary>
        /// Id used by the tree to reference this item
        /// Needs to be unique amongst all tree items
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The id of the parent
        /// Root items should have an id of null
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// The name displayed in the tree
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Text displayed on the right side of the item
        /// </summary>
        public string RightSideLabel { get; set; }

        /// <summary>
        /// Icon displayed on the right side of the item
        /// </summary>
        public string RightSideIcon { get; set; }

        /// <summary>
        /// Right side icon color
        /// </summary>
        public string RightSideIconColor { get; set; }

        /// <summary>
        /// Tooltip displayed when hovering over the right side icon
        /// </summary>
        public string RightSideIconToolTip { get; set; }

        /// <summary>
        /// Left icon class
        /// </summary>
        public string IconClass { get; set; }

        /// <summary>
        /// Adjust style if this item is a header
        /// </summary>
        public bool IsHeader { get; set; }

        /// <summary>
        /// Mainly visual
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// Is this item initially expanded?
        /// </summary>
        public bool StartExpanded { get; set; }

        /// <summary>
        /// Hide element
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Highlight selected
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Is the selection state indeterminate
        /// </summary>
        public bool IsIndeterminate { get; set; }

        /// <summary>
        /// Display grayed out and do not allow to be selected
        /// </summary>
        public bool NotSelectable { get; set; }

        /// <summary>
        /// When true, hides the expand / collapse button
        /// </summary>
        public bool IsNotExpandable { get; set; }

        /// <summary>
        /// The item's child items
        /// </summary>
        public List<PluginWeb_TreeItem> Children { get; set; } = new List<PluginWeb_TreeItem>();

        /// <summary>
        /// Handy to see the number of files in a folder without iterating over the collection
        /// </summary>
        public int FileCount { get => Children.Count; }
    }
}
