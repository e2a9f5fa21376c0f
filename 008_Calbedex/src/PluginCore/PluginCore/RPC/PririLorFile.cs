/*
 * Describes one file: its name, external and master IDs, area file and folder IDs, version, a
 * model-file flag, asset type name, property list, status options and path. Every member is a
 * plain field-backed property with no validation. Four members are marked as optional data
 * members, so data-contract serialization does not require them in the incoming data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class PririLorFile
    {
        private string name;
        private string existingBoxName;
        private string externalID;
        /// <summary>
        /// The three IDs are nullable, so each one can be left unset.
        /// </summary>
        private int? masterID;
        private int? areaFileID;
        private int? folderID;
        private string version;
        private bool modelFile;
        private string assetTypeName;
        /// <summary>
        /// Null until assigned; callers must set a list before adding properties.
        /// </summary>
        private List<PririLorProperty> properties;
        /// <summary>
        /// Nothing here ties the status members together: SelectedStatusID is not checked against
        /// SelectableStatusKeyValues, and it can stay null even when StatusCodeRequired is true.
        /// </summary>
        private bool statusCodeRequired;
        private List<KeyValueIntString> selectableStatusKeyValues;
        private int? selectedStatusID;
        private string path;

        public string Name
        {
            get => name;
            set => name = value;
        }
        [DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get => existingBoxName;
            set => existingBoxName = value;
        }
        public string ExternalID
        {
            get => externalID;
            set => externalID = value;
        }
        public int? MasterID
        {
            get => masterID;
            set => masterID = value;
        }
        [DataMember(IsRequired = false)]
        public int? AreaFileID
        {
            get => areaFileID;
            set => areaFileID = value;
        }
        public int? FolderID
        {
            get => folderID;
            set => folderID = value;
        }
        public string Version
        {
            get => version;
            set => version = value;
        }
        public bool ModelFile
        {
            get => modelFile;
            set => modelFile = value;
        }
        public string AssetTypeName
        {
            get => assetTypeName;
            set => assetTypeName = value;
        }
        public List<PririLorProperty> Properties
        {
            get => properties;
            set => properties = value;
        }
        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get => statusCodeRequired;
            set => statusCodeRequired = value;
        }
        [DataMember(IsRequired = false)]
        public List<KeyValueIntString> SelectableStatusKeyValues
        {
            get => selectableStatusKeyValues;
            set => selectableStatusKeyValues = value;
        }
        [DataMember(IsRequired = false)]
        public int? SelectedStatusID
        {
            get => selectedStatusID;
            set => selectedStatusID = value;
        }
        public string Path
        {
            get => path;
            set => path = value;
        }
    }
}
