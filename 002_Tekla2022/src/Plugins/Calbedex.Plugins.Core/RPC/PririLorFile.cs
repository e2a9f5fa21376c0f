/*
 * Mutable transfer object describing one file: name, external ID, version, asset type, whether it
 * is a model file, a property list, optional master, area-file and folder IDs, and status-code
 * data. Every property is a plain get/set over a private field except Path, which is an
 * auto-property. Five members carry DataMember(IsRequired = false), which marks them optional for
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFile
    {
        private string _name;
        private string _existingBoxName;
        private string _externalID;
        /// <summary>
        /// The ID fields are nullable, so null means no ID is set, rather than a default EntityId
        /// value.
        /// </summary>
        private EntityId? _masterID;
        private EntityId? _areaFileID;
        private EntityId? _folderID;
        private string _version;
        private bool _modelFile;
        private string _assetTypeName;
        /// <summary>
        /// Neither list is created here; Properties and SelectableStatusKeyValues stay null until
        /// assigned, so check them for null before enumerating.
        /// </summary>
        private List<PririLorProperty> _properties;
        /// <summary>
        /// A plain bool, so it is false until set.
        /// </summary>
        private bool _statusCodeRequired;
        private List<KeyValueRPC_IDString> _selectableStatusKeyValues;
        private EntityId? _selectedStatusID;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get { return _existingBoxName; }
            set { _existingBoxName = value; }
        }

        public string ExternalID
        {
            get { return _externalID; }
            set { _externalID = value; }
        }

        public EntityId? MasterID
        {
            get { return _masterID; }
            set { _masterID = value; }
        }

        [DataMember(IsRequired = false)]
        public EntityId? AreaFileID
        {
            get { return _areaFileID; }
            set { _areaFileID = value; }
        }

        public EntityId? FolderID
        {
            get { return _folderID; }
            set { _folderID = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public bool ModelFile
        {
            get { return _modelFile; }
            set { _modelFile = value; }
        }

        public string AssetTypeName
        {
            get { return _assetTypeName; }
            set { _assetTypeName = value; }
        }

        public List<PririLorProperty> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get { return _statusCodeRequired; }
            set { _statusCodeRequired = value; }
        }

        [DataMember(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues
        {
            get { return _selectableStatusKeyValues; }
            set { _selectableStatusKeyValues = value; }
        }

        [DataMember(IsRequired = false)]
        public EntityId? SelectedStatusID
        {
            get { return _selectedStatusID; }
            set { _selectedStatusID = value; }
        }

		/// <summary>
		/// Path has no backing field and no serialization attribute, unlike the optional members
		/// above.
		/// </summary>
		public string Path { get; set; }
	}
}
