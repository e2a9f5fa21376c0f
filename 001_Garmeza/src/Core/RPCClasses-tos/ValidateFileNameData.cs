/*
 * Groups a file name, a GUID string and a long folder identifier as unchecked pass-through
 * properties; FileName and GUID stay null and FolderID stays 0 until they are set.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ValidateFileNameData
    {
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        public string GUID
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// FolderID is a plain long rather than a nullable one, so a stored 0 cannot be told apart
        /// from a value that was never set.
        /// </summary>
        public long FolderID
        {
            get
            {
                return this.folderId;
            }
            set
            {
                this.folderId = value;
            }
        }

        private string fileName;

        private string guid;

        private long folderId;
    }
}
