/*
 * Describes one file for the upload RPC layer: identifiers, related ids, CAD box property values,
 * selectable status choices, and sheet, view and IFC settings. Each public property is a plain
 * get/set over a private backing field with no validation, so any value, null included, is stored
 * as given. Only _Properties starts non-null, as an empty list. Every other reference field and
 * every nullable int starts null. GetPropertyById is the only logic, a search over Properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
    internal class PluginWeb_File
    {
        private string _Name;
        private string _Guid;
        private string _FileName;
        private int? _MasterID;
        private int? _AreaFileID;
        private int? _FolderID;
        private string _ExistingBoxName;
        private string _Version;
        private string _ExternalID;
        /// <summary>
        /// Starting as an empty list lets GetPropertyById and code that adds to Properties work on
        /// a new instance without a null check.
        /// </summary>
        private List<CAD_BoxProperty> _Properties = new List<CAD_BoxProperty>();
        /// <summary>
        /// Unlike _Properties, this stays null until a caller assigns a list.
        /// </summary>
        private List<KeyValueIntString> _SelectableStatusKeyValues;
        private string _Path;
        private string _ToolTipRooms;
        private AssetType _FileAssetType;
        private string _SheetNumber;
        private string _LastUpload;
        private string _ViewID;
        private int? _ActiveViewPortID;
        private KeyValueStringString _IFCConfiguration;

        public string Name
        {
            get => _Name;
            set => _Name = value;
        }

        public string Guid
        {
            get => _Guid;
            set => _Guid = value;
        }

        public string FileName
        {
            get => _FileName;
            set => _FileName = value;
        }

        public int? MasterID
        {
            get => _MasterID;
            set => _MasterID = value;
        }

        /// <summary>
        /// IsRequired = false tells data-contract serialization this member may be absent, in which
        /// case it stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? AreaFileID
        {
            get => _AreaFileID;
            set => _AreaFileID = value;
        }

        public int? FolderID
        {
            get => _FolderID;
            set => _FolderID = value;
        }

        /// <summary>
        /// Optional in the same way as AreaFileID, and null when not supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get => _ExistingBoxName;
            set => _ExistingBoxName = value;
        }

        public string Version
        {
            get => _Version;
            set => _Version = value;
        }

        public string ExternalID
        {
            get => _ExternalID;
            set => _ExternalID = value;
        }

        public List<CAD_BoxProperty> Properties
        {
            get => _Properties;
            // GetPropertyById calls Find on this list, so assigning null here makes that lookup
            // throw.
            set => _Properties = value;
        }

        /// <summary>
        /// Scans Properties in order and returns the first entry whose PropertyDefinitionMasterID
        /// equals the argument. With entries whose ids are 5, 7 and 5, a call with 5 returns the
        /// first one. When nothing matches, List.Find returns the default value of CAD_BoxProperty.
        /// </summary>
        public CAD_BoxProperty GetPropertyById(int propertyMasterId)
        {
            return Properties.Find(x => x.PropertyDefinitionMasterID == propertyMasterId);
        }

        public List<KeyValueIntString> SelectableStatusKeyValues
        {
            get => _SelectableStatusKeyValues;
            set => _SelectableStatusKeyValues = value;
        }

        public string Path
        {
            get => _Path;
            set => _Path = value;
        }

        public string ToolTipRooms
        {
            get => _ToolTipRooms;
            set => _ToolTipRooms = value;
        }

        public AssetType FileAssetType
        {
            get => _FileAssetType;
            set => _FileAssetType = value;
        }

        public string SheetNumber
        {
            get => _SheetNumber;
            set => _SheetNumber = value;
        }

        public string LastUpload
        {
            get => _LastUpload;
            set => _LastUpload = value;
        }
        public string ViewID
        {
            get => _ViewID;
            set => _ViewID = value;
        }
        /// <summary>
        /// Like the other int? members, null here means no value has been set.
        /// </summary>
        public int? ActiveViewPortID
        {
            get => _ActiveViewPortID;
            set => _ActiveViewPortID = value;
        }
        public KeyValueStringString IFCConfiguration
        {
            get => _IFCConfiguration;
            set => _IFCConfiguration = value;
        }
    }
}
