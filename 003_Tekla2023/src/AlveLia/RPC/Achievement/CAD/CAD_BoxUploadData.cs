/*
 * Bundles column, property and existing-file lists, and each list stays null until assigned
 * because none is initialized.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_BoxUploadData
    {
        public List<PririLorColumn> Columns { get; set; }

        public List<CAD_BoxProperty> Properties { get; set; }

        public List<CAD_BoxFile> ExistingFiles { get; set; }
    }

}
