/*
 * Links a local file name to a native file Guid, a sheet number and a dropdown of files, and marks
 * whether the file is a model.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models {
    internal class PluginWeb_LocalFileMappingData {
        public PluginWeb_LocalFileMappingData() {
        }
        public string LocalFileName { get; set; }
        public string NativeFileGuid { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so an unset sheet number reads as empty.
        /// </summary>
        public string SheetNumber { get; set; } = string.Empty;
        public BoxPropertyDropdown CalbedexFiles { get; set; }
        public bool IsModel { get; set; }
    }
}
