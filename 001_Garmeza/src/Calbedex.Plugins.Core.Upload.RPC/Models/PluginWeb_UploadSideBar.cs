using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Upload sidebar settings
    /// </summary>
    public class PluginWeb_UploadSideBar
    {
        /// <summary>
        /// The tree items update the upload sidebar's tree
        /// </summary>
        public List<PluginWeb_TreeItem> TreeItems { get; set; } = new List<PluginWeb_TreeItem>();
    }
}
