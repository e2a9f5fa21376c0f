/*
 * Groups the upload view's layout with the files to upload and the names from the last upload.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_UploadComponentInfo
    {
        private PluginWeb_UploadLayout layout;
        /// <summary>
        /// Unlike the lists in PluginWeb_UploadLayout, neither list here has an initializer. Both
        /// stay null until they are assigned.
        /// </summary>
        List<PluginWeb_File> uploadFiles;

        List<string> lastUploadedFiles;
        public PluginWeb_UploadLayout Layout { get => layout; set => layout = value; }
        public List<PluginWeb_File> UploadFiles { get => uploadFiles; set => uploadFiles = value; }
        public List<string> LastUploadedFiles { get => lastUploadedFiles; set => lastUploadedFiles = value; }
    }
}
