/*
 * Bundles the data for one upload: lists of columns, folders, files and package items, plus flags
 * for the status column and whether a package is required. Nothing here checks that a file's
 * FolderID matches a folder in Folders.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class PririLorUploadData
    {
        private List<PririLorColumn> _columns;

        private List<PririLorFolder> _folders;

        private List<PririLorFile> _files;

        private bool _showStatusColumn;

        private List<PririLorPackageUploadItem> _packageUploadItems;

        private bool _packageRequired;

        public List<PririLorColumn> Columns { get => _columns; set => _columns = value; }
        public List<PririLorFolder> Folders { get => _folders; set => _folders = value; }
        public List<PririLorFile> Files { get => _files; set => _files = value; }
        /// <summary>
        /// IsRequired = false marks this member as one incoming data may leave out; if it is
        /// missing, the flag keeps its default of false.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get => _showStatusColumn; set => _showStatusColumn = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get => _packageUploadItems; set => _packageUploadItems = value; }
        /// <summary>
        /// Optional like the two members above: a missing value stays false, and a missing
        /// PackageUploadItems list stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool PackageRequired { get => _packageRequired; set => _packageRequired = value; }
    }
}
