/*
 * Groups upload data: property columns, folders, files and package choices, plus flags for showing
 * the status column and for requiring a package.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxUploadDataOld
    {
        public List<BoxPropertyColumn> Columns { get; set; }
        public List<BoxFolder> Folders { get; set; }
        public List<PririLorFile> Files { get; set; }
        public bool ShowStatusColumn { get; set; }
        public List<BoxPackageUploadItem> PackageUploadItems { get; set; }
        public bool PackageRequired { get; set; }
    }
}
