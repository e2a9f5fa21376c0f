/*
 * Describes a single file as a mutable record of plain get/set properties. Each property is backed
 * by its own private field, with no validation or side effects. It nests CAD_BoxProperty entries
 * for the file's own values and two CAD_Dropdown instances for the asset type and status choices.
 * It also holds a list of int-keyed status pairs alongside a nullable selected status ID.
 * Reference-typed members, including both lists, start out null and stay null until a caller
 * assigns them.
 */
namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    ///     Contains all the information for one file, including name, properties, statuscodes, etc.
    /// </summary>
    public class CAD_BoxFile
    {
        private string _name;
        private string _existingBoxName;
        private string _externalID;
        /// <summary>
        /// The nullable int IDs start as null, which lets a caller tell an unset ID apart from a
        /// real value of zero.
        /// </summary>
        private int? _masterID;
        private int? _areaFileID;
        private int? _folderID;
        private string _version;
        private bool _modelFile;
        private string _assetTypeName;
        /// <summary>
        /// No list is created when the object is built, so code that adds to Properties or
        /// SelectableStatusKeyValues must assign a list first.
        /// </summary>
        private System.Collections.Generic.List<CAD_BoxProperty> _properties;
        private bool _statusCodeRequired;
        private System.Collections.Generic.List<KeyValueRPC_IDString> _selectableStatusKeyValues;
        /// <summary>
        /// Nothing ties SelectedStatusID to the keys in SelectableStatusKeyValues or to
        /// StatusDropdown; the class accepts any value, including one missing from the list.
        /// </summary>
        private int? _selectedStatusID;
        private string _path;
        private CAD_Dropdown _assetTypeDropdown;
        private CAD_Dropdown _statusDropdown;

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// IsRequired = false declares this member optional to data-contract serialization; the
        /// same applies to the other members marked this way.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get => _existingBoxName;
            set => _existingBoxName = value;
        }

        public string ExternalID
        {
            get => _externalID;
            set => _externalID = value;
        }

        public int? MasterID
        {
            get => _masterID;
            set => _masterID = value;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? AreaFileID
        {
            get => _areaFileID;
            set => _areaFileID = value;
        }

        public int? FolderID
        {
            get => _folderID;
            set => _folderID = value;
        }

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        public bool ModelFile
        {
            get => _modelFile;
            set => _modelFile = value;
        }

        public string AssetTypeName
        {
            get => _assetTypeName;
            set => _assetTypeName = value;
        }

        public System.Collections.Generic.List<CAD_BoxProperty> Properties
        {
            get => _properties;
            set => _properties = value;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get => _statusCodeRequired;
            set => _statusCodeRequired = value;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public System.Collections.Generic.List<KeyValueRPC_IDString> SelectableStatusKeyValues
        {
            get => _selectableStatusKeyValues;
            set => _selectableStatusKeyValues = value;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? SelectedStatusID
        {
            get => _selectedStatusID;
            set => _selectedStatusID = value;
        }

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public CAD_Dropdown AssetTypeDropdown
        {
            get => _assetTypeDropdown;
            set => _assetTypeDropdown = value;
        }

        public CAD_Dropdown StatusDropdown
        {
            get => _statusDropdown;
            set => _statusDropdown = value;
        }
    }
}
