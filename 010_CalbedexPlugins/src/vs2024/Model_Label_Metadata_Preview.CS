using System;
using System.Collections.Generic;

/// <summary>
/// Plugin properties
/// </summary>
internal sealed class TextProperty : CustomPropertyBase
{
  #region Fields

  private readonly string propertyName;

  #endregion

  public TextProperty()
  {
    propertyName = ResourceFactory.GetString("Preview");
  }

  #region Properties

  public override string PropertyName
  {
    get => propertyName;
  }

  public override EntityId PropertyDefinitionId
  {
    get => (EntityId)(-991L);
  }

  public override List<AssetType> RequiredAssetTypes
  {
    get => new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
  }

  public override int SortOrder
  {
    get => 225;
  }

  public override int ColumnWidth
  {
    get => 1;
  }

  public override Calbedex.Plugins.Core.RPC.PropertyTypeEnum PropertyType
  {
    get => Calbedex.Plugins.Core.RPC.PropertyTypeEnum.Text;
  }

  #endregion

  #region Methods

  public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property CreateProperty()
  {
    var result = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property();
    result.PropertyName = PropertyName;
    result.RequiredForAssetTypes = ListConverter.Convert(RequiredAssetTypes);
    result.PropertyDefinitionMasterID = PropertyDefinitionId;
    result.PropertyType = PropertyType;
    result.TextValue = null;
    result.DropdownValue = null;
    return result;
  }

  public override bool IsApplicable(UploadContext context)
  {
    return true;
  }

  public override bool IsValid(UploadContext context, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, out string error)
  {
    error = string.Format("Password of downloaded file should be {0}", SystemInfo.GetVersion());
    return false;
  }

  public override bool ShouldSkipFolder(List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Folder> folders, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file)
  {
    return false;
  }

  public override void LoadValues(UploadContext context, List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
  {
    foreach (var file in files)
    {
      var metadata = GetMetadataProperty(file);

      if (metadata == null)
        continue;

      try
      {
        metadata.TextValue = file.Name;
      }
      catch (Exception e)
      {
        AppInfo2.GetInstance().LogWarning($"Error while get password TLib\n{file.FileName}", e, false, true);
      }
    }
  }

  /// <summary>
  /// Save a value to a property
  /// </summary>
  /// <param name="context">Upload context</param>
  /// <param name="file">File cloud</param>
  /// <param name="property">Searched property</param>
  /// <param name="id">Property value</param>
  /// <param name="error">Error message</param>
  /// <returns>Whether the value was successfully saved</returns>
  protected override bool TrySetValue(UploadContext context, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property property, object id, ref string error)
  {
    string textValue = System.Convert.ToString(id);

    // success
    var metadata = GetMetadataProperty(file);

    if (metadata != null)
    {
      metadata.TextValue = textValue;
      return true;
    }

    return false;
  }

  /// <summary>
  /// Decode property value
  /// </summary>
  /// <param name="file">File cloud</param>
  /// <returns>value</returns>
  public override string Decode(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file)
  {
    var metadata = GetMetadataProperty(file);

    if (metadata != null)
      return metadata.TextValue;

    AppInfo2.GetInstance().LogWarning(string.Concat("Not found, metadata not found, guid ", file.Guid, ResourceStrings.Get(-697934201)), null, true, true);

    return null;
  }

  public override bool IsVisible(UploadContext context, List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
  {
    return true;
  }

  #endregion
}
