/*
 * Describes one file record: its name, external and master IDs, optional area-file and folder IDs,
 * version, whether it is a model file, asset type name, property values, status choices and path.
 * Strings start empty except ExistingBoxName, which starts null, and both lists start null. Five
 * members carry DataMember(IsRequired = false), marking them as optional for data-contract
 * serialization, while the rest have no attribute.
 */
namespace PluginCore.RPC
{
    public class PririLorFile
    {
        private string name = "";
        /// <summary>
        /// Null, not empty, by default, so an unset value can be told apart from an empty name.
        /// </summary>
        private string existingBoxName = null;
        private string externalID = "";
        /// <summary>
        /// MasterID, AreaFileID and FolderID are nullable, so an unassigned ID is null rather than
        /// 0.
        /// </summary>
        private int? masterID = null;
        private int? areaFileID = null;
        private int? folderID = null;
        private string version = "";
        /// <summary>
        /// False by default, so a file counts as not a model file unless set.
        /// </summary>
        private bool modelFile = false;
        private string assetTypeName = "";
        private System.Collections.Generic.List<PluginCore.RPC.PririLorProperty> properties = null;
        private bool statusCodeRequired = false;
        private System.Collections.Generic.List<PluginCore.RPC.KeyValueIntString> selectableStatusKeyValues = null;
        /// <summary>
        /// Null means no status is selected; it stays null unless a caller sets it.
        /// </summary>
        private int? selectedStatusID = null;
        private string path = "";
        public string Name { get => this.name; set => this.name = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string ExistingBoxName { get => this.existingBoxName; set => this.existingBoxName = value; }
        public string ExternalID { get => this.externalID; set => this.externalID = value; }
        public int? MasterID { get => this.masterID; set => this.masterID = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? AreaFileID { get => this.areaFileID; set => this.areaFileID = value; }
        public int? FolderID { get => this.folderID; set => this.folderID = value; }
        public string Version { get => this.version; set => this.version = value; }
        public bool ModelFile { get => this.modelFile; set => this.modelFile = value; }
        public string AssetTypeName { get => this.assetTypeName; set => this.assetTypeName = value; }
        public System.Collections.Generic.List<PluginCore.RPC.PririLorProperty> Properties { get => this.properties; set => this.properties = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get => this.statusCodeRequired; set => this.statusCodeRequired = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public System.Collections.Generic.List<PluginCore.RPC.KeyValueIntString> SelectableStatusKeyValues { get => this.selectableStatusKeyValues; set => this.selectableStatusKeyValues = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? SelectedStatusID { get => this.selectedStatusID; set => this.selectedStatusID = value; }
        public string Path { get => this.path; set => this.path = value; }
    }
}
