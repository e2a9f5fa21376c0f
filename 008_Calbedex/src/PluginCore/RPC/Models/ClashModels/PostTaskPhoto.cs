/*
 * Photo attachment holding raw bytes, extension, file name, key-value metadata and nullable ids.
 * UploadID and BinaryStoreGuid carry DataMember attributes with IsRequired false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC.Models.ClashModels
{
    public class PostTaskPhoto
    {
        public int CommentRevisionAttachmentID { get; set; }
        public List<KeyValueShared> Metadata;
        public byte[] Data;
        public string Extension;
        [DataMember(IsRequired = false)] public int? UploadID;
        public int? AreaFileRevisionID;
        public string FileName;
        [DataMember(IsRequired = false)] public string BinaryStoreGuid;
    }
}
