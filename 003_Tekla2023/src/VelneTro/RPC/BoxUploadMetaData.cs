/*
 * Describes one file upload by name, with optional master, area-file and folder IDs, a Properties
 * list, and optional status code, PDF path, upload log and selected package IDs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxUploadMetaData
    {
        public string Filename { get; set; }
        public int? MasterID { get; set; }
        [DataMember(IsRequired = false)]
        public int? AreaFileID { get; set; }
        public int? FolderID { get; set; }
        /// <summary>
        /// Has no initialiser, so it stays null until a caller assigns a list.
        /// </summary>
        public List<KeyValueIntString> Properties { get; set; }
        [DataMember(IsRequired = false)]
        public int? StatusCodeID { get; set; }
        [DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; }
        [DataMember(IsRequired = false)]
        public int? UploadLogID { get; set; }
        [DataMember(IsRequired = false)]
        public int? SelectedPackageID { get; set; }
    }
}
