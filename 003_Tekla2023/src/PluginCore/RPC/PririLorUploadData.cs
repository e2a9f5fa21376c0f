/*
 * Bundles column, folder and file lists with package upload items and two flags. The properties
 * store and return the caller's list references directly, so changes made through one reference
 * are visible to every holder of it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class PririLorUploadData
    {
        /// <summary>
        /// The fields carry a "quick" prefix that the public properties Columns, Folders and Files
        /// drop. Serializers that work from public properties use the property names, so renaming a
        /// property changes the serialized name, while renaming a field does not.
        /// </summary>
        private List<PririLorColumn> quickColumns;
        private List<PririLorFolder> quickFolders;
        private List<PririLorFile> quickFiles;

        private bool showStatusColumn;

        private List<PririLorPackageUploadItem> packageUploadItems;
        /// <summary>
        /// PackageRequired defaults to false and PackageUploadItems to null, so input lacking both
        /// yields false and a null list rather than an empty one.
        /// </summary>
        private bool packageRequired;

        public List<PririLorColumn> Columns
        {
            get { return quickColumns; }
            set { quickColumns = value; }
        }

        public List<PririLorFolder> Folders
        {
            get { return quickFolders; }
            set { quickFolders = value; }
        }

        public List<PririLorFile> Files
        {
            get { return quickFiles; }
            set { quickFiles = value; }
        }

        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn
        {
            get { return showStatusColumn; }
            set { showStatusColumn = value; }
        }

        [DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems
        {
            get { return packageUploadItems; }
            set { packageUploadItems = value; }
        }

        [DataMember(IsRequired = false)]
        public bool PackageRequired
        {
            get { return packageRequired; }
            set { packageRequired = value; }
        }
    }
}
