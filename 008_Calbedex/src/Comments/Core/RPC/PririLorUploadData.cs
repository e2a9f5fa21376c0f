/*
 * Data-transfer shapes for an upload: PririLorUploadData gathers lists of columns, folders, files
 * and package items plus two flags, while PririLorSettings holds project-level switches and
 * extension filters. Each class keeps its values in private fields behind get/set pass-through
 * properties with no validation, so any value, including null, is stored as given and the order of
 * assignment does not matter. Unset reference and nullable members start as null, and bools start
 * as false. Members marked DataMember with IsRequired set to false declare that a serialized
 * payload may leave them out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Describes one column keyed by a property definition ID; PririLorProperty carries the same ID
    /// type, and nothing here checks that the two match.
    /// </summary>
    public class PririLorColumn
    {
        private EntityId propertyDefinitionMasterID;
        private string name;
        private PropertyTypeEnum valueType;
        /// <summary>
        /// Plain int with no bound enforced, so zero or negative widths are stored unchanged.
        /// </summary>
        private int columnWidth;
        /// <summary>
        /// Asset types this column applies to; null until assigned, and the getter does not
        /// substitute an empty list.
        /// </summary>
        private List<AssetTypeEnum> types;

        public EntityId PropertyDefinitionMasterID { get => this.propertyDefinitionMasterID; set => this.propertyDefinitionMasterID = value; }
        public string Name { get => this.name; set => this.name = value; }
        public PropertyTypeEnum ValueType { get => this.valueType; set => this.valueType = value; }
        public int ColumnWidth { get => this.columnWidth; set => this.columnWidth = value; }
        public List<AssetTypeEnum> Types { get => this.types; set => this.types = value; }
    }

    /// <summary>
    /// One file entry whose IDs are nullable EntityId values, which also shows EntityId is a value
    /// type; an ID that was never set reads as null rather than a default struct.
    /// </summary>
    public class PririLorFile
    {
        private string name;
        private string existingBoxName;
        private string externalID;
        private EntityId? masterID;
        private EntityId? areaFileID;
        private EntityId? folderID;
        private string version;
        private bool modelFile;
        private string assetTypeName;
        /// <summary>
        /// Per-file property values; starts null, so code that iterates it must handle the
        /// unassigned case.
        /// </summary>
        private List<PririLorProperty> properties;
        private bool statusCodeRequired;
        private List<KeyValueRPC_IDString> selectableStatusKeyValues;
        private EntityId? selectedStatusID;
        private string path;

        public string Name { get => this.name; set => this.name = value; }
        /// <summary>
        /// With IsRequired false the payload may omit this member, and it then keeps its default,
        /// here null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ExistingBoxName { get => this.existingBoxName; set => this.existingBoxName = value; }
        public string ExternalID { get => this.externalID; set => this.externalID = value; }
        public EntityId? MasterID { get => this.masterID; set => this.masterID = value; }
        [DataMember(IsRequired = false)]
        public EntityId? AreaFileID { get => this.areaFileID; set => this.areaFileID = value; }
        public EntityId? FolderID { get => this.folderID; set => this.folderID = value; }
        public string Version { get => this.version; set => this.version = value; }
        public bool ModelFile { get => this.modelFile; set => this.modelFile = value; }
        public string AssetTypeName { get => this.assetTypeName; set => this.assetTypeName = value; }
        public List<PririLorProperty> Properties { get => this.properties; set => this.properties = value; }
        /// <summary>
        /// Optional like the status list and selected ID below; an omitted flag stays false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get => this.statusCodeRequired; set => this.statusCodeRequired = value; }
        [DataMember(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get => this.selectableStatusKeyValues; set => this.selectableStatusKeyValues = value; }
        /// <summary>
        /// Stored independently of SelectableStatusKeyValues; nothing here checks that the chosen
        /// ID appears in that list.
        /// </summary>
        [DataMember(IsRequired = false)]
        public EntityId? SelectedStatusID { get => this.selectedStatusID; set => this.selectedStatusID = value; }
        public string Path { get => this.path; set => this.path = value; }
    }

    /// <summary>
    /// A PririLor Folder.
    /// </summary>
    public class PririLorFolder
    {
        /// <summary>
        /// ID is a non-nullable EntityId while ParentID is nullable, so a folder can have no parent
        /// value; both share one type, so ParentID can hold another folder's ID.
        /// </summary>
        private EntityId id;
        private string name;
        private EntityId? parentID;
        private bool hasWritePermission;
        /// <summary>
        /// Separate EntityId lists for drawing and model metadata; both are optional in the payload
        /// and null when omitted.
        /// </summary>
        private List<EntityId> requiredDrawingMetadata;
        private List<EntityId> requiredModelMetadata;

        public EntityId ID { get => this.id; set => this.id = value; }
        public string Name { get => this.name; set => this.name = value; }
        public EntityId? ParentID { get => this.parentID; set => this.parentID = value; }
        public bool HasWritePermission { get => this.hasWritePermission; set => this.hasWritePermission = value; }
        [DataMember(IsRequired = false)]
        public List<EntityId> RequiredDrawingMetadata { get => this.requiredDrawingMetadata; set => this.requiredDrawingMetadata = value; }
        [DataMember(IsRequired = false)]
        public List<EntityId> RequiredModelMetadata { get => this.requiredModelMetadata; set => this.requiredModelMetadata = value; }
    }

    public class PririLorPackageUploadItem
    {
        /// <summary>
        /// Uses long? rather than EntityId, unlike the other IDs in this file; null leaves the
        /// package ID unset.
        /// </summary>
        private long? packageID;
        private string packageName;
        private string description;

        public long? PackageID { get => this.packageID; set => this.packageID = value; }
        public string PackageName { get => this.packageName; set => this.packageName = value; }
        public string Description { get => this.description; set => this.description = value; }
    }
    
    /// <summary>
    /// A single property value; DummyString and DummyDateTime sit beside PropertyType, and nothing
    /// in the class ties which one is filled to that type.
    /// </summary>
    public class PririLorProperty
    {
        private EntityId propertyDefinitionMasterID;
        private PropertyTypeEnum propertyType;
        private string dummyString;
        private DateTime? dummyDateTime;
        /// <summary>
        /// Null unless assigned, with no link to PropertyType enforced.
        /// </summary>
        private List<string> dropdownValues;
        private string propertyName;

        public EntityId PropertyDefinitionMasterID { get => this.propertyDefinitionMasterID; set => this.propertyDefinitionMasterID = value; }
        public PropertyTypeEnum PropertyType { get => this.propertyType; set => this.propertyType = value; }
        public string DummyString { get => this.dummyString; set => this.dummyString = value; }
        public DateTime? DummyDateTime { get => this.dummyDateTime; set => this.dummyDateTime = value; }
        public List<string> DropdownValues { get => this.dropdownValues; set => this.dropdownValues = value; }
        public string PropertyName { get => this.propertyName; set => this.propertyName = value; }
    }

    /// <summary>
    /// Project-wide options; every flag is false and both extension lists are null until set.
    /// </summary>
    public class PririLorSettings
    {
        private EntityId projectID;
        private bool hasBoxPage;
        /// <summary>
        /// Backs the property spelled UploadAllHiddden; callers bind to that spelling, so renaming
        /// the property changes its public name.
        /// </summary>
        private bool uploadAllHidden;
        private bool boxUploadRequired;
        private bool showUploadLogTextBox;
        private bool showPackages;
        private List<string> allowedDrawingExtension;
        private List<string> allowedModelExtension;

        public EntityId ProjectID { get => this.projectID; set => this.projectID = value; }
        public bool HasBoxPage { get => this.hasBoxPage; set => this.hasBoxPage = value; }
        /// <summary>
        /// Upload all objects, not just the visibble ones
        /// </summary>
        public bool UploadAllHiddden { get => this.uploadAllHidden; set => this.uploadAllHidden = value; }
        /// <summary>
        /// True if any relevant information has changed and is ready to publish or not
        /// </summary>
        public bool BoxUploadRequired { get => this.boxUploadRequired; set => this.boxUploadRequired = value; }
        /// <summary>
        /// If this is true then the upload log is show in a text box instead of the datagridview
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get => this.showUploadLogTextBox; set => this.showUploadLogTextBox = value; }

        /// <summary>
        /// If this is true then the Packages are shown after the file selection has been made (drag & drop)
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ShowPackages { get => this.showPackages; set => this.showPackages = value; }
        /// <summary>
        /// Allowed file extensions for drawings. Leave null to allow all.
        /// </summary>
        public List<string> AllowedDrawingExtension { get => this.allowedDrawingExtension; set => this.allowedDrawingExtension = value; }
        /// <summary>
        /// Allowed file extensions for models. Leave null to allow all.
        /// </summary>
        public List<string> AllowedModelExtension { get => this.allowedModelExtension; set => this.allowedModelExtension = value; }
    }

    /// <summary>
    /// Top-level container; each list starts null, so a new instance has no columns, folders, files
    /// or package items until they are assigned.
    /// </summary>
    public class PririLorUploadData
    {
        private List<PririLorColumn> columns;
        private List<PririLorFolder> folders;
        private List<PririLorFile> files;
        private bool showStatusColumn;
        private List<PririLorPackageUploadItem> packageUploadItems;
        /// <summary>
        /// Optional flag, false when omitted from the payload; it is stored apart from
        /// PackageUploadItems, and nothing checks that items exist when it is true.
        /// </summary>
        private bool packageRequired;

        public List<PririLorColumn> Columns { get => this.columns; set => this.columns = value; }
        public List<PririLorFolder> Folders { get => this.folders; set => this.folders = value; }
        public List<PririLorFile> Files { get => this.files; set => this.files = value; }
        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get => this.showStatusColumn; set => this.showStatusColumn = value; }
        [DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get => this.packageUploadItems; set => this.packageUploadItems = value; }
        [DataMember(IsRequired = false)]
        public bool PackageRequired { get => this.packageRequired; set => this.packageRequired = value; }
    }
}
