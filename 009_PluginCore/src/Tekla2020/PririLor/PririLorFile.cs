/*
 * Holds one file's data as a plain property bag: identity values, the folder and version it
 * belongs to, whether it is a model file, its property list and its status choices. Each property
 * only reads and writes its own private field, with no checks or conversions, so any value,
 * including null, is stored as given. Several IDs are nullable ints, so an unset ID is null rather
 * than zero.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class PririLorFile
    {
        private string _name;

        private string _existingBoxName;

        private string _externalID;

        private int? _masterId;

        private int? _areaFileId;

        private int? _folderID;

        private string _version;

        private bool _modelFile;

        private string _assetTypeName;

        private List<PririLorProperty> _properties;

        private bool _statusCodeRequired;

        private List<KeyValueIntString> _selectableStatusKeyValues;

        private int? _selectedStatusID;

        private string _path;

        public string Name { get => _name; set => _name = value; }
        /// <summary>
        /// IsRequired = false marks this member as one an incoming payload may leave out; the
        /// property then keeps its default, null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string ExistingBoxName { get => _existingBoxName; set => _existingBoxName = value; }
        public string ExternalID { get => _externalID; set => _externalID = value; }
        public int? MasterID { get => _masterId; set => _masterId = value; }
        /// <summary>
        /// Optional in the same way as ExistingBoxName, so a missing area file ID stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? AreaFileID { get => _areaFileId; set => _areaFileId = value; }
        public int? FolderID { get => _folderID; set => _folderID = value; }
        public string Version { get => _version; set => _version = value; }
        public bool ModelFile { get => _modelFile; set => _modelFile = value; }
        public string AssetTypeName { get => _assetTypeName; set => _assetTypeName = value; }
        public List<PririLorProperty> Properties { get => _properties; set => _properties = value; }
        /// <summary>
        /// If this is left out of incoming data, the flag keeps its default of false.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get => _statusCodeRequired; set => _statusCodeRequired = value; }
        /// <summary>
        /// The list is not created here, so it is null, not empty, until it is set.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<KeyValueIntString> SelectableStatusKeyValues { get => _selectableStatusKeyValues; set => _selectableStatusKeyValues = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? SelectedStatusID { get => _selectedStatusID; set => _selectedStatusID = value; }
        public string Path { get => _path; set => _path = value; }
    }
}
