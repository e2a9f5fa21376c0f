/*
 * Describes one file as passed through the upload commands, such as the lists taken by ExportFiles
 * and UpdateFilesToUpload and returned by GetUpdatedFiles. It holds names, identifiers, folder and
 * version data, box properties, selectable status pairs, view references and an IFC configuration
 * pair. Every property passes straight through to its private field with no validation. The
 * constructor leaves each field at its default except the property list. GetPropertyById is the
 * one member with logic, searching that list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.BearingsImageProvider;
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
    internal class PluginWeb_File
    {
        private string _name;
        private string _guid;
        private string _fileName;
        private int? _masterId;
        private int? _areaFileId;
        private int? _folderId;
        private string _existingBoxName;
        private string _version;
        private string _externalID;
        /// <summary>
        /// Starts as an empty list so GetPropertyById can search a freshly built instance; the
        /// Properties setter can still replace it with null.
        /// </summary>
        private List<CAD_BoxProperty> _properties = new List<CAD_BoxProperty>();
        private List<KeyValueIntString> _selectableStatusKeyValues;
        private string _path;
        private string _tooltipRooms;
        private FileAssetType _fileAssetType;
        private string _sheetNumber;
        private string _lastUpload;
        private string _viewId;
        private int? _activeViewPortId;
        private KeyValueStringString _iFCConfiguration;

        public PluginWeb_File()
        {
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Guid
        {
            get => _guid;
            set => _guid = value;
        }

        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        /// <summary>
        /// The nullable ints (MasterID, AreaFileID, FolderID, ActiveViewPortID) stay null until
        /// set, so callers must check HasValue before reading them.
        /// </summary>
        public int? MasterID
        {
            get => _masterId;
            set => _masterId = value;
        }

        /// <summary>
        /// Marked optional with DataMember(IsRequired = false), so a serializer that honours this
        /// attribute accepts input without this member and leaves it null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? AreaFileID
        {
            get => _areaFileId;
            set => _areaFileId = value;
        }

        public int? FolderID
        {
            get => _folderId;
            set => _folderId = value;
        }

        /// <summary>
        /// Also marked optional for serialization; when absent it stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get => _existingBoxName;
            set => _existingBoxName = value;
        }

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        public string ExternalID
        {
            get => _externalID;
            set => _externalID = value;
        }

        public List<CAD_BoxProperty> Properties
        {
            get => _properties;
            set => _properties = value;
        }

        /// <summary>
        /// List.Find returns the first property whose PropertyDefinitionMasterID equals the
        /// argument, or the type's default when none matches. For example, a list holding IDs 5 and
        /// 7 returns the ID 7 entry for an argument of 7 and the default for 9. It throws if
        /// Properties was set to null.
        /// </summary>
        public CAD_BoxProperty GetPropertyById(int propertyMasterId)
        {
            return Properties.Find(x => x.PropertyDefinitionMasterID == propertyMasterId);
        }

        public List<KeyValueIntString> SelectableStatusKeyValues
        {
            get => _selectableStatusKeyValues;
            set => _selectableStatusKeyValues = value;
        }

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public string ToolTipRooms
        {
            get => _tooltipRooms;
            set => _tooltipRooms = value;
        }

        public FileAssetType FileAssetType
        {
            get => _fileAssetType;
            set => _fileAssetType = value;
        }

        public string SheetNumber
        {
            get => _sheetNumber;
            set => _sheetNumber = value;
        }

        public string LastUpload
        {
            get => _lastUpload;
            set => _lastUpload = value;
        }

        public string ViewID
        {
            get => _viewId;
            set => _viewId = value;
        }

        public int? ActiveViewPortID
        {
            get => _activeViewPortId;
            set => _activeViewPortId = value;
        }

        public KeyValueStringString IFCConfiguration
        {
            get => _iFCConfiguration;
            set => _iFCConfiguration = value;
        }
    }
}
