/*
 * Packages a task photo for posting: bytes, extension and file name, plus optional links to an
 * upload, an area file revision and a comment revision attachment, all in plain settable fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.RPC;

namespace PluginCore.JALVERA
{
    public class PostTaskPhoto
    {
        #region Private Vars

        private List<KeyValueShared> mMetadata;
        private byte[] mData;
        /// <summary>
        /// Unlike the other IDs, this one is a plain int, so when it is unset it reads as 0 rather
        /// than null.
        /// </summary>
        private int mCommentRevisionAttachmentID;
        private string mExtension;
        private int? mUploadID;
        private int? mAreaFileRevisionID;
        private string mFileName;
        private string mBinaryStoreGuid;
        #endregion

        #region Public Proeprties

        public List<KeyValueShared> Metadata { get => mMetadata; set => mMetadata = value; }
        public byte[] Data { get => mData; set => mData = value; }

        /// <summary>
        /// The members tagged DataMember(IsRequired = false) are declared optional; the class
        /// itself checks none of them.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int CommentRevisionAttachmentID { get => mCommentRevisionAttachmentID; set => mCommentRevisionAttachmentID = value; }
        public string Extension { get => mExtension; set => mExtension = value; }

        [DataMember(IsRequired = false)]
        public int? UploadID { get => mUploadID; set => mUploadID = value; }

        [DataMember(IsRequired = false)]
        public int? AreaFileRevisionID { get => mAreaFileRevisionID; set => mAreaFileRevisionID = value; }
        public string FileName { get => mFileName; set => mFileName = value; }

        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid { get => mBinaryStoreGuid; set => mBinaryStoreGuid = value; }
        #endregion
    }
}
