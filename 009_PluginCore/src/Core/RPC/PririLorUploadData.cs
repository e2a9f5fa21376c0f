/*
 * Bundles the columns, folders and files for an upload, together with a status-column flag, the
 * selectable packages and whether choosing a package is required.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorUploadData
    {

        /// <summary>
        /// None of these lists is initialised here, so each stays null until it is set.
        /// </summary>
        public List<PririLorColumn> Columns { get; set; }
        public List<PririLorFolder> Folders { get; set; }
        public List<PririLorFile> Files { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool PackageRequired { get; set; }
    }
}
