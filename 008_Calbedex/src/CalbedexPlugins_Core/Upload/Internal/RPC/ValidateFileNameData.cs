/*
 * Groups the three values for a file name check: the name, an identifier string and a folder id,
 * with plain properties and no validation.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ValidateFileNameData
    {
        private string fileName;
        private string guid;
        /// <summary>
        /// A long that reads 0 when never assigned, since it is not nullable.
        /// </summary>
        private long folderId;

        /// <summary>
        /// The FileName
        /// </summary>
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// The GUID
        /// </summary>
        public string GUID
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        /// <summary>
        /// The FolderID
        /// </summary>
        public long FolderID
        {
            get { return this.folderId; }
            set { this.folderId = value; }
        }
    }
}
