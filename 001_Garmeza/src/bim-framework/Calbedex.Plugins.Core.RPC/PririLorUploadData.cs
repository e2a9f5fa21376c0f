/*
 * Groups the columns, folders, files and package upload items with two flags for the web side; all
 * are plain settable properties, and the lists stay null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Contains all the upload data required for initialize the web
    /// </summary>
    public class PririLorUploadData
    {
        public List<PririLorColumn> Columns { get; set; }
        public List<PririLorFolder> Folders { get; set; }
        public List<PririLorFile> Files { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get; set; }

        [DataMember(IsRequired = false)]

        public List<PririLorPackageUploadItem> PackageUploadItems { get; set; }

        [DataMember(IsRequired = false)]
        public bool PackageRequired { get; set; }
    }
}
