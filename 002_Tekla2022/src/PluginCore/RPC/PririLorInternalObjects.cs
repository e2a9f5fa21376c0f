/*
 * Plain data holders for an upload exchanged over the plugin's RPC layer. Upload data groups
 * columns, folders and files, and settings carry project-wide switches and allowed extensions.
 * Each file carries its metadata, its properties and its selectable statuses. None of the classes
 * has constructors, validation or logic, and every property reads and writes its backing field or
 * auto field directly. Members marked with the DataMember attribute and IsRequired = false may be
 * missing from a serialized payload, in which case they stay at false or null.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace PluginCore.RPC
{
    #region PririLorUploadData

    public class PririLorUploadData
    {
        /// <summary>
        /// The three main lists are set independently and are null until assigned. The class keeps
        /// no link or count between columns, folders and files.
        /// </summary>
        private List<PririLorColumn> columns;
        private List<PririLorFolder> folders;
        private List<PririLorFile> files;
        private bool showStatusColumn;
        private List<PririLorPackageUploadItem> packageUploadItems;
        private bool packageRequired;

        public List<PririLorColumn> Columns { get { return this.columns; } set { this.columns = value; } }
        public List<PririLorFolder> Folders { get { return this.folders; } set { this.folders = value; } }
        public List<PririLorFile> Files { get { return this.files; } set { this.files = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get { return this.showStatusColumn; } set { this.showStatusColumn = value; } }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get { return this.packageUploadItems; } set { this.packageUploadItems = value; } }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool PackageRequired { get { return this.packageRequired; } set { this.packageRequired = value; } }
    }

    #endregion PririLorUploadData

    #region PririLorSetting

    /// <summary>
    /// ProjectID is a plain int, so an unset value reads as zero rather than null, unlike the
    /// nullable IDs on files and folders.
    /// </summary>
    public class PririLorSettings
    {
        private int projectID;
        private bool hasBoxPage;
        private bool uploadAllHidden;
        private bool boxUploadRequired;
        private bool showUploadLogTextBox;
        private bool showPackages;
        /// <summary>
        /// Extension lists are stored exactly as given, with no normalising of case or leading dot.
        /// Any code that compares file names against them must allow for that itself.
        /// </summary>
        private List<string> allowedDrawingExtension;
        private List<string> allowedModelExtension;

        public int ProjectID { get { return this.projectID; } set { this.projectID = value; } }
        public bool HasBoxPage { get { return this.hasBoxPage; } set { this.hasBoxPage = value; } }
        /// <summary>
        /// Callers and serialized payloads use this property name, not the field name, so changing
        /// it changes that contract.
        /// </summary>
        public bool UploadAllHiddden { get { return this.uploadAllHidden; } set { this.uploadAllHidden = value; } }
        public bool BoxUploadRequired { get { return this.boxUploadRequired; } set { this.boxUploadRequired = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get { return this.showUploadLogTextBox; } set { this.showUploadLogTextBox = value; } }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowPackages { get { return this.showPackages; } set { this.showPackages = value; } }
            
        public List<string> AllowedDrawingExtension { get { return this.allowedDrawingExtension; } set { this.allowedDrawingExtension = value; } }
        public List<string> AllowedModelExtension { get { return this.allowedModelExtension; } set { this.allowedModelExtension = value; } }
    }

    #endregion PririLorSetting

    #region PririLorFile

    /// <summary>
    /// MasterID, AreaFileID, FolderID and SelectedStatusID are nullable, so null means no value and
    /// is distinct from an ID of zero.
    /// </summary>
    public class PririLorFile
    {
        private string name;
        private string existingBoxName;
        private string externalID;
        private int? masterID;
        private int? areaFileID;
        private int? folderID;
        private string version;
        private bool modelFile;
        private string assetTypeName;
        /// <summary>
        /// Properties and SelectableStatusKeyValues start as null, so readers must null-check them
        /// before iterating.
        /// </summary>
        private List<PririLorProperty> properties;
        private bool statusCodeRequired;
        /// <summary>
        /// SelectedStatusID is stored apart from this list and is never checked against its
        /// entries. StatusCodeRequired is only a flag and does not enforce that a status is
        /// selected.
        /// </summary>
        private List<KeyValueIntString> selectableStatusKeyValues;
        private int? selectedStatusID;
        private string path;

        public string Name { get { return this.name; } set { this.name = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string ExistingBoxName { get { return this.existingBoxName; } set { this.existingBoxName = value; } }

        public string ExternalID { get { return this.externalID; } set { this.externalID = value; } }

        public int? MasterID { get { return this.masterID; } set { this.masterID = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? AreaFileID { get { return this.areaFileID; } set { this.areaFileID = value; } }

        public int? FolderID { get { return this.folderID; } set { this.folderID = value; } }

        public string Version { get { return this.version; } set { this.version = value; } }

        public bool ModelFile { get { return this.modelFile; } set { this.modelFile = value; } }

        public string AssetTypeName { get { return this.assetTypeName; } set { this.assetTypeName = value; } }

        public List<PririLorProperty> Properties { get { return this.properties; } set { this.properties = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get { return this.statusCodeRequired; } set { this.statusCodeRequired = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<KeyValueIntString> SelectableStatusKeyValues { get { return this.selectableStatusKeyValues; } set { this.selectableStatusKeyValues = value; } }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public int? SelectedStatusID { get { return this.selectedStatusID; } set { this.selectedStatusID = value; } }

        public string Path { get { return this.path; } set { this.path = value; } }
    }

    #endregion PririLorFile

    #region PririLorFolder

    /// <summary>
    /// ID is a non-nullable int while ParentID is nullable, so a folder can carry no parent ID. The
    /// class neither builds nor checks any folder tree.
    /// </summary>
    public class PririLorFolder
    {
        private int id;
        private string name;
        private int? parentID;
        private bool hasWritePermission;

        public int ID { get { return this.id; } set { this.id = value; } }
        public string Name { get { return this.name; } set { this.name = value; } }
        public int? ParentID { get { return this.parentID; } set { this.parentID = value; } }
        public bool HasWritePermission { get { return this.hasWritePermission; } set { this.hasWritePermission = value; } }
    }

    #endregion PririLorFolder

    #region PririLorProperty

    /// <summary>
    /// PropertyType is not checked against which of the value slots is filled. DummyString,
    /// DummyDateTime and DropdownValues can all be set or all be left null at once.
    /// </summary>
    public class PririLorProperty
    {
        public string PropertyName { get; set; }
        public int PropertyDefinitionMasterID { get; set; }
        public PropertyTypeEnum PropertyType { get; set; }

        public string DummyString { get; set; }
        public DateTime? DummyDateTime { get; set; }
        public List<string> DropdownValues { get; set; }
    }

    #endregion PririLorProperty

    #region PririLorPackageUploadItem

    /// <summary>
    /// PackageID is nullable, so an item can carry a name and description without an ID.
    /// </summary>
    public class PririLorPackageUploadItem
    {
        public int? PackageID { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
    }

    #endregion PririLorPackageUploadItem
}
