/*
 * Bundles what an upload exchange carries: column definitions, a shared list of CAD_BoxProperty
 * items and the CAD_BoxFile records already present, each of which carries its own Properties
 * list.
 */
namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    ///     Contains all the data: columns headers, property information, file information.
    /// </summary>
    public class CAD_BoxUploadData
    {
        /// <summary>
        /// All three lists start null until assigned; this class neither creates nor copies them.
        /// </summary>
        private System.Collections.Generic.List<PririLorColumn> _columns;
        private System.Collections.Generic.List<CAD_BoxProperty> _properties;
        private System.Collections.Generic.List<CAD_BoxFile> _existingFiles;

        public System.Collections.Generic.List<PririLorColumn> Columns
        {
            get => _columns;
            set => _columns = value;
        }

        public System.Collections.Generic.List<CAD_BoxProperty> Properties
        {
            get => _properties;
            set => _properties = value;
        }

        public System.Collections.Generic.List<CAD_BoxFile> ExistingFiles
        {
            get => _existingFiles;
            set => _existingFiles = value;
        }
    }
}
