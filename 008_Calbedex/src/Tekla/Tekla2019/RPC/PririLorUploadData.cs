/*
 * Groups the columns, folders and files for an upload view, plus optional settings for the status
 * column, package items and whether a package is required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class PririLorUploadData
    {
        public List<PririLorColumn> Columns { get; set; }
        public List<PririLorFolder> Folders { get; set; }
        public List<PririLorFile> Files { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get; set; }

        /// <summary>
        /// Marked as not required, so this list can be null when a payload omits it.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get; set; }

        [DataMember(IsRequired = false)]
        public bool PackageRequired { get; set; }
    }
}
