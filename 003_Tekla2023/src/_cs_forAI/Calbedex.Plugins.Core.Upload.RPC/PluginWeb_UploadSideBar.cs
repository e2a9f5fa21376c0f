using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Holds the root tree items for the upload sidebar. The list starts empty.
    /// </summary>
    public class PluginWeb_UploadSideBar
    {
        List<PluginWeb_TreeItem> treeItems = new List<PluginWeb_TreeItem>();
        public List<PluginWeb_TreeItem> TreeItems { get => treeItems; set => treeItems = value; }
    }
}
