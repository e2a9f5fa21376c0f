/*
 * Holds the descriptive data that goes with an uploaded file: its name, optional RpcID references
 * to a master, area file, folder, status code, upload log and selected package, a PDF file path,
 * and a list of property pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxUploadMetaData
    {
        public string Filename { get; set; }

        public RpcID? MasterID { get; set; }

        [DataMember(IsRequired = false)]
        public RpcID? AreaFileID { get; set; }

        public RpcID? FolderID { get; set; }

        public List<KeyValueRPC_IDString> Properties { get; set; }

        [DataMember(IsRequired = false)]
        public RpcID? StatusCodeID { get; set; }

        [DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; }

        [DataMember(IsRequired = false)]
        public RpcID? UploadLogID { get; set; }

        [DataMember(IsRequired = false)]
        public RpcID? SelectedPackageID { get; set; }
    }
}
