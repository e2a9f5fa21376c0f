namespace Calbedex.Plugins.Core.RPC
{
    public class ValidateFileNameData
    {
        /// <summary>
        /// Gets or Sets FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or Sets GUID
        /// </summary>
        public string GUID { get; set; }

        /// <summary>
        /// Gets or Sets FolderID
        /// </summary>
        public long FolderID { get; set; }
    }
}
