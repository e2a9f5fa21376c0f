/*
 * Describes one free-text property, identified by its name, that is filled into uploaded files
 * from attribute values stored on the selected objects. The constructor fixes every setting, and
 * the getters just return them. FillValues reads the selection's attribute values once, while the
 * enabled flag from the base class is off, and then turns that flag on. GetDisplayValue only works
 * after that flag is on, so FillValues must run first.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
#nullable enable

internal sealed class FilePropertyDefinition : UploadFileHandler
{
  private readonly string propertyName;
  private readonly LongId propertyDefinitionMasterId;
  private readonly FieldKind propertyType;
  private readonly List<ResourceKind> requiredForAssetTypes;
  private readonly int columnWidth;
  private readonly int maxLength;
  private readonly bool isVisible;
  private readonly bool requiresSave;

  public FilePropertyDefinition(string propertyName)
  {
    this.propertyName = propertyName;
    // The master id is derived from the property name alone.
    this.propertyDefinitionMasterId = (LongId) IdHelper.FromName(propertyName);
    this.propertyType = FieldKind.Text;
    this.requiredForAssetTypes = new List<ResourceKind>()
    {
      ResourceKind.Drawing,
      ResourceKind.Model,
      ResourceKind.View
    };
    this.isVisible = true;
    // int.MaxValue puts no length limit on the text.
    this.maxLength = int.MaxValue;
    this.columnWidth = 150;
    this.requiresSave = true;
  }

  public override string PropertyName() => this.propertyName;

  public override LongId PropertyDefinitionMasterId() => this.propertyDefinitionMasterId;

  public override FieldKind PropertyType() => this.propertyType;

  public override List<ResourceKind> RequiredForAssetTypes() => this.requiredForAssetTypes;

  public override int ColumnWidth() => this.columnWidth;

  public override int MaxLength() => this.maxLength;

  public override bool IsVisible() => this.isVisible;

  public override bool RequiresSave() => this.requiresSave;

  public override bool IsEditable() => true;

  public override string Description() => MessageFactory.Message162.GetText();

  /// <summary>
  /// Builds the empty column property with the same fields that FillValues uses, but with no text
  /// value.
  /// </summary>
  public override PluginWeb_Property CreateProperty()
  {
    return new PluginWeb_Property()
    {
      PropertyName = this.PropertyName(),
      PropertyDefinitionMasterID = this.PropertyDefinitionMasterId(),
      RequiredForAssetTypes = this.RequiredForAssetTypes(),
      PropertyType = this.PropertyType(),
      IsFontSubtle = true
    };
  }

  public override void FillValues(
    ObjectSelection selection,
    List<PluginWeb_File> files)
  {
    // Values are read only while the flag is off, so later calls leave existing text unchanged.
    if (!this.GetEnabled())
    {
      Dictionary<string, string> dictionary = selection.GetAttributeReader().ReadValues(this.PropertyName());
      foreach (PluginWeb_File file in files)
      {
        string propertyValue;
        // A file whose guid has no entry leaves propertyValue null, and the blank check below
        // skips it, so empty values never overwrite anything.
        dictionary.TryGetValue(file.NativeFileGuid, out propertyValue);
        if (!string.IsNullOrWhiteSpace(propertyValue))
        {
          // Matching on the master id updates an existing property in place instead of adding a
          // duplicate.
          PluginWeb_Property propertyIfExists = file.GetPropertyIfExists(this.PropertyDefinitionMasterId());
          if (propertyIfExists != null)
            propertyIfExists.TextValue = propertyValue;
          else
            file.Properties.Add(new PluginWeb_Property()
            {
              PropertyName = this.PropertyName(),
              PropertyDefinitionMasterID = this.PropertyDefinitionMasterId(),
              RequiredForAssetTypes = this.RequiredForAssetTypes(),
              PropertyType = this.PropertyType(),
              TextValue = propertyValue,
              IsFontSubtle = true
            });
        }
      }
    }
    // requiresSave is always true from the constructor, so every call ends with the flag on.
    if (!this.RequiresSave())
      return;
    this.SetEnabled(true);
  }

  public override string GetDisplayValue(PluginWeb_File file)
  {
    // Returns null when the file has no such property; throws if FillValues has not enabled it
    // yet.
    if (this.GetEnabled())
      return file.GetPropertyIfExists(this.PropertyDefinitionMasterId())?.TextValue;
    throw new PluginException(StringTable.Get(-260641002));
  }

  public override bool IsAvailable(ObjectSelection selection) => false;

  public override bool TryGetDefault(
    ObjectSelection selection,
    PluginWeb_File file,
    out string overwriteErrorMessage)
  {
    // No default value is offered, and no error message is given.
    overwriteErrorMessage = string.Empty;
    return false;
  }

  public override bool IsFolderAllowed(List<PluginWeb_Folder> folders, PluginWeb_File file) => false;

  public override bool TryGetSpecialValue(
    PluginWeb_File file,
    PluginWeb_Property property,
    out string specialValue)
  {
    // Reports success with an empty special value.
    specialValue = string.Empty;
    return true;
  }
}
