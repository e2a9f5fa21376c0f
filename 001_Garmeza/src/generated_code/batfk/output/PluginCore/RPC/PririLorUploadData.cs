/*
 * Plain data classes describing an upload: a root object with column, folder, file and package
 * lists, plus per-file property entries, folder entries and project upload settings. They hold no
 * logic, and every list property stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    /// <summary>
    /// One file entry for the upload; the nullable IDs MasterID, AreaFileID, FolderID and
    /// SelectedStatusID stay null unless a value is set.
    /// </summary>
    public class PririLorFile
    {
        public string Name { get; set; }

        [DataMember(IsRequired = false)]
        public string ExistingBoxName { get; set; }

        public string ExternalID { get; set; }

        public int? MasterID { get; set; }

        [DataMember(IsRequired = false)]
        public int? AreaFileID { get; set; }

        public int? FolderID { get; set; }

        public string Version { get; set; }

        public bool ModelFile { get; set; }

        public string AssetTypeName { get; set; }
        /// <summary>
        /// Property entries for this file, each a PririLorProperty.
        /// </summary>
        public List<PririLorProperty> Properties { get; set; }

        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get; set; }

        [DataMember(IsRequired = false)]
        public List<KeyValueIntString> SelectableStatusKeyValues { get; set; }

        [DataMember(IsRequired = false)]
        public int? SelectedStatusID { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// Folder entry; ParentID is nullable and refers to another folder's ID, and HasWritePermission
    /// is a plain flag.
    /// </summary>
    public class PririLorFolder
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }

        public bool HasWritePermission { get; set; }
    }

    public class PririLorPackageUploadItem
    {
        public int? PackageID { get; set; }
        public string PackageName { get; set; }
        public string Description { get; set; }
    }

    public class PririLorProperty
    {
        public int PropertyDefinitionMasterID { get; set; }
        public string PropertyName { get; set; }
        /// <summary>
        /// The type is kept as a PropertyTypeEnum, and DummyString, DummyDateTime and
        /// DropdownValues are separate value slots beside it.
        /// </summary>
        public PropertyTypeEnum PropertyType { get; set; }
        public string DummyString { get; set; }
        public DateTime? DummyDateTime { get; set; }
        public List<string> DropdownValues { get; set; }
    }

    /// <summary>
    /// Project-level switches for the upload; the two extension lists are plain string lists.
    /// </summary>
    public class PririLorSettings
    {
        public int ProjectID { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHiddden { get; set; }
        public bool BoxUploadRequired { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowPackages { get; set; }
        public List<string> AllowedDrawingExtension { get; set; }
        public List<string> AllowedModelExtension { get; set; }
    }

    /// <summary>
    /// Root object of the upload data, bundling columns, folders, files and package items.
    /// </summary>
    public class PririLorUploadData
    {
        public List<PririLorColumn> Columns { get; set; }
        public List<PririLorFolder> Folders { get; set; }

        public List<PririLorFile> Files { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowStatusColumn { get; set; }

        [DataMember(IsRequired = false)]
        public List<PririLorPackageUploadItem> PackageUploadItems { get; set; }

        [DataMember(IsRequired = false)]
        public bool PackageRequired { get; set; }
    }

}
