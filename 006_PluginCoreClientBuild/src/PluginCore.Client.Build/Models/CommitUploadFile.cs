/*
 * One file in a commit: CommitUpload uses this type both for the model's File and for each entry
 * in drawings.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class CommitUploadFile
    {
        public int BuildingModelId { get; set; }
        public int BuildingModelBaseId { get; set; }
        public long FolderId { get; set; }
        public long UploadLogId { get; set; }
        public string Filename { get; set; }
        public List<BoxFileMetadataValue> Properties { get; set; }
    }
}
