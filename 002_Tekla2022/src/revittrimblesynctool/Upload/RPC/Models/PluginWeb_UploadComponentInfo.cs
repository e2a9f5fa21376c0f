/*
 * Groups the data for an upload view: its layout, the files offered for upload and the names of
 * previously uploaded files.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_UploadComponentInfo
    {
        private PluginWeb_UploadLayout _layout;
        /// <summary>
        /// Both lists start null until assigned, unlike the layout's lists.
        /// </summary>
        private List<PluginWeb_File> _uploadFiles;
        private List<string> _lastUploadedFiles;

        public PluginWeb_UploadLayout Layout { get => this._layout; set => this._layout = value; }
        public List<PluginWeb_File> UploadFiles { get => _uploadFiles; set => _uploadFiles = value; }
        public List<string> LastUploadedFiles { get => _lastUploadedFiles; set => _lastUploadedFiles = value; }
    }
}
