using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Container that serves as parameter in file upload to Calbedex Box
    /// </summary>
    public class CAD_BoxUploadData
    {
        public List<PririLorColumn> Columns { get; set; }
        public List<CAD_BoxProperty> Properties { get; set; }
        public List<CAD_BoxFile> ExistingFiles { get; set; }
    }
}
