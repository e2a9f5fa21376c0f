namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// All upload component info required for generating UI, and at the end of the upload process
    /// </summary>
    internal class PluginWeb_UploadComponentInfo
    {
        /// <summary>
        /// Gets or sets the settings used to generate the upload user interface
        /// </summary>
        public PluginWeb_UploadLayout Layout { get; set; }

        /// <summary>
        /// Gets or sets a list of uploaded files
        /// </summary>
        public List<PluginWeb_File> UploadFiles { get; set; }

        /// <summary>
        /// The last uploaded files, allowing the client to return any meaningful information
        /// </summary>
        public List<string> LastUploadedFiles { get; set; }
    }
}
