/*
 * Defines a hidden text property, required only for IFC assets, that carries each file's IFC
 * configuration. FillValues copies the file's IFCConfiguration into the property found for that
 * file, substituting a fixed string-table text when it is null or empty, and GetDisplayValue reads
 * that text back. The property is never offered for editing: it reports itself unavailable,
 * rejects every folder and supplies no default.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
#nullable enable

internal sealed class IfcPropertyDefinition : UploadFileHandler
{
  public override string PropertyName() => MessageFactory.Message159.GetText();

  public override LongId PropertyDefinitionMasterId() => (LongId) (-998L);

  public override List<ResourceKind> RequiredForAssetTypes() => new List<ResourceKind>()
  {
    ResourceKind.IFC
  };

  public override int ColumnWidth() => 0;

  public override int MaxLength() => 0;

  public override bool IsVisible() => false;

  public override FieldKind PropertyType() => FieldKind.Text;

  public override string Description() => MessageFactory.Message156.GetText();

  public override PluginWeb_Property CreateProperty()
  {
    return new PluginWeb_Property()
    {
      PropertyName = this.PropertyName(),
      PropertyDefinitionMasterID = this.PropertyDefinitionMasterId(),
      PropertyType = this.PropertyType(),
      TextValue = null,
      RequiredForAssetTypes = this.RequiredForAssetTypes(),
      DropdownValue = null
    };
  }

  public override void FillValues(
    ObjectSelection selection,
    List<PluginWeb_File> files)
  {
    foreach (PluginWeb_File file in files)
    {
      PluginWeb_Property pluginWeb_Property = this.FindPropertyForFile(file);
      // For each file whose property is found, a null or empty configuration is replaced by the
      // string-table fallback, so the text is not left blank after filling.
      if (pluginWeb_Property != null)
        pluginWeb_Property.TextValue = !string.IsNullOrEmpty(file.IFCConfiguration) ? file.IFCConfiguration : StringTable.Get(-260665141);
    }
  }

  public override bool TryGetDefault(
    ObjectSelection selection,
    PluginWeb_File file,
    out string overwriteErrorMessage)
  {
    overwriteErrorMessage = string.Empty;
    return false;
  }

  public override bool IsFolderAllowed(
    List<PluginWeb_Folder> folders,
    PluginWeb_File file)
  {
    return false;
  }

  public override bool IsAvailable(ObjectSelection selection) => false;

  protected override bool TryParseValue(
    ObjectSelection selection,
    PluginWeb_File file,
    PluginWeb_Property property,
    object value,
    ref string errorMessage)
  {
    // Any value is accepted and stored as its string form; it is not checked against known
    // configurations.
    if (property != null)
    {
      string str = Convert.ToString(value);
      property.TextValue = str;
      return true;
    }
    // A missing property yields an error built around the file's NativeCadName.
    errorMessage = string.Concat(StringTable.Get(-260660073), file.NativeCadName, StringTable.Get(-260644481));
    return false;
  }

  public override string GetDisplayValue(PluginWeb_File file)
  {
    // Returns null when no property exists for the file, as well as when its text is unset.
    string textValue = this.FindPropertyForFile(file)?.TextValue;
    return textValue;
  }

  public override bool ValidateFiles(ObjectSelection selection, List<PluginWeb_File> files) => true;
}
