namespace Calbedex.Plugins.Core.RPC
{
  using System;
  using System.Collections.Generic;
	
  public class CAD_BoxFile
  {
	  #region Default Box Properties
	  /// <summary>AutoCAD file name</summary>
	  public string Name { get; set; } = null;

	  /// <summary>Existing AutoCAD file name</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
	  public string ExistingBoxName { get; set; } = null;

	  /// <summary>Unique external ID</summary>
	  public string ExternalID { get; set; } = null;

	  /// <summary>Master Reference</summary>
	  public td? MasterID { get; set; } = null;

	  /// <summary>A ID of area file</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
	  public td? AreaFileID { get; set; } = null;

	  /// <summary>Folder ID</summary>
	  public td? FolderID { get; set; } = null;

	  /// <summary>Revision</summary>
	  public string Version { get; set; } = null;

	  /// <summary>Is file model file</summary>
	  public bool ModelFile { get; set; } = false;

	  /// <summary>AssetType Name</summary>
	  public string AssetTypeName { get; set; } = null;

	  /// <summary>Property List</summary>
	  public List<CAD_BoxProperty> Properties { get; set; } = null;
    #endregion


    #region Status Code

	  /// <summary>StatusCodeRequired</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
	  public bool StatusCodeRequired { get; set; } = false;

	  /// <summary>SelectableStatusKeyValues</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
	  public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; } = null;

	  /// <summary>SelectedStatusID</summary>
	  [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false)]
	  public td? SelectedStatusID { get; set; } = null;
    #endregion

	  /// <summary>Path of file</summary>
	  public string Path { get; set; } = null;

	  /// <summary>Dropdown fo asset type</summary>
	  public CAD_Dropdown AssetTypeDropdown { get; set; } = null;

	  /// <summary>Dropdown for status</summary>
	  public CAD_Dropdown StatusDropdown { get; set; } = null;
  }

  public class CAD_BoxProperty
  {
    /// <summary>Name of the property</summary>
    public string PropertyName { get; set; } = null;

    /// <summary>flag if property should be editable</summary>
    public bool IsEditable { get; set; } = false;

    /// <summary>flag if property is changed</summary>
    public bool IsEdited { get; set; } = false;

    /// <summary>The Calbedex MasterID of the Calbedex generic property definition (see Generic Item Properties in Calbedex Admin to see MasterID values)</summary>
    public td PropertyDefinitionMasterID { get; set; }

    /// <summary>The DateType Texts, Date or Dropdown</summary>
    public PropertyTypeEnum PropertyType { get; set; } = PropertyTypeEnum.Text;

    /// <summary>Stringvalue for a Date or texts property</summary>
    public string TextValue { get; set; } = null;

    /// <summary>Datetimevalue for a Datetime property</summary>
    public DateTime? DateTimeValue { get; set; } = null;

    /// <summary>Value for a Dropdown property</summary>
    public CAD_Dropdown DropdownValue { get; set; } = null;

    /// <summary>List of almost asset types that this property should be connected to</summary>
    public List<AssetTypeEnum> RequiredForAssetTypes { get; set; } = null;
  }

  public class CAD_BoxUploadData
  {
    /// <summary>List of import columns</summary>
    public List<PririLorColumn> Columns { get; set; }

    /// <summary>List of Custom Properties</summary>
    public List<CAD_BoxProperty> Properties { get; set; }

    /// <summary>List of existing CAD_Files</summary>
    public List<CAD_BoxFile> ExistingFiles { get; set; }
  }

  public class CAD_Dropdown
  {
    /// <summary>Text of the dropdown</summary>
    public string Value { get; set; }

    /// <summary>Selected key. Must be filled</summary>
    public string SelectedKey { get; set; }

    /// <summary>Origianl key if Value was transalted. Can be blank</summary>
    public string OriginalKey { get; set; } = null;

    /// <summary>Selected entry</summary>
    public CAD_DropdownEntry SelectedEntry { get; set; } = null;

    /// <summary>All possible entries</summary>
    public List<CAD_DropdownEntry> Entries { get; set; } = new List<CAD_DropdownEntry>();
  }

  public class CAD_DropdownEntry
  {
    /// <summary>Key</summary>
    public string Key { get; set; }

    /// <summary>Display value</summary>
    public string DisplayValue { get; set; } = null;

    /// <summary>Details of the dropdown entry</summary>
    public string Details { get; set; } = null;

    /// <summary>Id of dropdown entry - normaly same as key</summary>
    public string Id { get; set; } = null;
  }
}
