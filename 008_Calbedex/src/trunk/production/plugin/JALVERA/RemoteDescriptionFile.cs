/*
 * Describes one remote description file by its name, absolute and relative URLs, thumbnail and
 * storage identifiers; every member is a plain settable field with no URL handling.
 */
using System.Runtime.Serialization;

namespace PluginCore.JALVERA
{
    public class RemoteDescriptionFile
    {
        #region Private Variables
        private string mFileName;
        private string mFileUrl;
        private string mRelativeFileUrl;
        /// <summary>
        /// Nullable IDs default to null, so a file with no upload or description-field link can be
        /// told apart from one linked to ID 0.
        /// </summary>
        private int? mUploadID;
        private string mS3FileID;
        private string mThumbnailUrl;
        private int? mPropertyDescriptionFieldID;
        #endregion
        #region Public Properties
        public string FileName { get => mFileName; set => mFileName = value; }
        public string FileUrl { get => mFileUrl; set => mFileUrl = value; }
        public string RelativeFileUrl { get => mRelativeFileUrl; set => mRelativeFileUrl = value; }
        public int? UploadID { get => mUploadID; set => mUploadID = value; }
        public string S3FileID { get => mS3FileID; set => mS3FileID = value; }
        public string ThumbnailUrl { get => mThumbnailUrl; set => mThumbnailUrl = value; }
        [DataMember(IsRequired = false)]
        public int? PropertyDescriptionFieldID { get => mPropertyDescriptionFieldID; set => mPropertyDescriptionFieldID = value; }
        #endregion
    }
}
