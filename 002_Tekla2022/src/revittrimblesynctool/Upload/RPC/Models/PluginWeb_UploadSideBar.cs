/*
 * Holds the tree items for the upload sidebar; the list starts empty and each item can nest
 * further items.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_UploadSideBar
    {
        private List<PluginWeb_TreeItem> _treeItems = new List<PluginWeb_TreeItem>();
        public List<PluginWeb_TreeItem> TreeItems { get => this._treeItems; set => this._treeItems = value; }
    }
}
