/*
 * Bundles column, folder and file lists with package upload items and two flags, one for showing a
 * status column and one for requiring a package. The class only stores these values: no member
 * filters files by folder, and nothing checks that PackageRequired is matched by a non-empty
 * PackageUploadItems list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorUploadData
    {
        /// <summary>
        /// Each list field stays null until it is assigned and keeps the caller's reference when
        /// set, so later changes to that list show through here.
        /// </summary>
        private List<PririLorColumn> columns;

        private List<PririLorFolder> folders;

        private List<PririLorFile> files;

        private bool showStatusColumn;

        private List<PririLorPackageUploadItem> packageUploadItems;

        private bool packageRequired;

        public List<PririLorColumn> Columns
        {
            get
            {
                return columns;
            }

            set
            {
                columns = value;
            }
        }

        public List<PririLorFolder> Folders
        {
            get
            {
                return folders;
            }

            set
            {
                folders = value;
            }
        }

        public List<PririLorFile> Files
        {
            get
            {
                return files;
            }

            set
            {
                files = value;
            }
        }

        /// <summary>
        /// The last three members are declared optional for serialization; if a payload omits them
        /// the two flags read false and PackageUploadItems stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn
        {
            get
            {
                return showStatusColumn;
            }

            set
            {
                showStatusColumn = value;
            }
        }

        [DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems
        {
            get
            {
                return packageUploadItems;
            }

            set
            {
                packageUploadItems = value;
            }
        }

        [DataMember(IsRequired = false)]
        public bool PackageRequired
        {
            get
            {
                return packageRequired;
            }

            set
            {
                packageRequired = value;
            }
        }
    }
}
