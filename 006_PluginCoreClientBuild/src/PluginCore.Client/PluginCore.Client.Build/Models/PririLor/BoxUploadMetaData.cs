/*
 * Carries the metadata sent with one uploaded file. This is its file name, optional master, area
 * file, folder, status code, upload log and package IDs, property values keyed by ID, and a PDF
 * file path.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxUploadMetaData
    {
        public string Filename { get; set; }
        public RPC_ID? MasterID { get; set; }
        public RPC_ID? AreaFileID { get; set; }
        public RPC_ID? FolderID { get; set; }
        public List<KeyValueRpc_IdString> Properties { get; set; }
        public RPC_ID? StatusCodeID { get; set; }
        public string DbePdfFilePath { get; set; }
        public RPC_ID? UploadLogID { get; set; }
        public RPC_ID? SelectedPackageID { get; set; }
    }
}
