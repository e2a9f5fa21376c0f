/*
 * Defines a list-type status property for uploaded files. The constructor turns the project view's
 * status options into dropdown entries, and CreateProperty hands those entries to each new
 * property. Later, FillValues or TryParseValue picks one entry as the selection. FillValues copies
 * the status already stored in a file's box data, matching it by key, while TryParseValue matches
 * a supplied value against the property's own entries. The two static getters read the selected
 * entry back through the fixed master id, so they find a value only on properties carrying that
 * id.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
#nullable enable

internal sealed class DropdownPropertyDefinition : UploadFileHandler
{
  /// <summary>
  /// CreateProperty stamps this id on new properties and the static getters look properties up by
  /// it, so changing it means the getters no longer find properties created with the old id.
  /// </summary>
  private static readonly LongId StatusPropertyId = (LongId) (-988L);
  private readonly string propertyName;
  private readonly List<BoxPropertyDropdownEntry> statusEntries;

  public DropdownPropertyDefinition(IProjectView projectView)
  {
    this.propertyName = MessageFactory.Message149.GetText();
    // Each entry's Key and Id both take the option's key and DisplayValue takes its value, so
    // lookups by key in FillValues and TryParseValue compare against the option keys.
    this.statusEntries = projectView.GetStatusOptions().Select(entry => new BoxPropertyDropdownEntry()
    {
      Key = entry.Key,
      DisplayValue = entry.Value,
      Id = entry.Key
    }).ToList();
  }

  public override string PropertyName() => this.propertyName;

  public override LongId PropertyDefinitionMasterId() => DropdownPropertyDefinition.StatusPropertyId;

  public override FieldKind PropertyType() => FieldKind.List;

  public override List<ResourceKind> RequiredForAssetTypes() => new List<ResourceKind>()
  {
    ResourceKind.Model,
    ResourceKind.IFC,
    ResourceKind.Drawing,
    ResourceKind.View
  };

  public override int ColumnWidth() => 200;

  public override int MaxLength() => 5;

  public override bool IsVisible() => true;

  /// <summary>
  /// Walks file, property, dropdown and selected entry, returning null as soon as any link is
  /// missing, so callers get null both for an unset status and for a file lacking this property.
  /// </summary>
  public static string? GetStatusKey(PluginWeb_File file)
  {
    string? key1;
    if (file == null)
    {
      key1 = null;
    }
    else
    {
      PluginWeb_Property propertyIfExists = file.GetPropertyIfExists(DropdownPropertyDefinition.StatusPropertyId);
      if (propertyIfExists == null)
      {
        key1 = null;
      }
      else
      {
        BoxPropertyDropdown dropdownValue = propertyIfExists.DropdownValue;
        if (dropdownValue == null)
        {
          key1 = null;
        }
        else
        {
          BoxPropertyDropdownEntry selectedEntry = dropdownValue.SelectedEntry;
          key1 = selectedEntry != null ? selectedEntry.Key : null;
        }
      }
    }
    return key1;
  }

  /// <summary>
  /// Same null-tolerant walk as GetStatusKey but yields the entry's display text; GetDisplayValue
  /// returns this result directly.
  /// </summary>
  public static string? GetStatusDisplayValue(PluginWeb_File file)
  {
    string? displayValue1;
    if (file == null)
    {
      displayValue1 = null;
    }
    else
    {
      PluginWeb_Property propertyIfExists = file.GetPropertyIfExists(DropdownPropertyDefinition.StatusPropertyId);
      if (propertyIfExists == null)
      {
        displayValue1 = null;
      }
      else
      {
        BoxPropertyDropdown dropdownValue = propertyIfExists.DropdownValue;
        if (dropdownValue == null)
        {
          displayValue1 = null;
        }
        else
        {
          BoxPropertyDropdownEntry selectedEntry = dropdownValue.SelectedEntry;
          displayValue1 = selectedEntry != null ? selectedEntry.DisplayValue : null;
        }
      }
    }
    return displayValue1;
  }

  public override void FillValues(
    ObjectSelection selection,
    List<PluginWeb_File> files)
  {
    foreach (PluginWeb_File file in files)
    {
      PluginWeb_Property pluginWeb_Property = this.FindPropertyForFile(file);
      if (pluginWeb_Property != null)
      {
        PluginWeb_BoxData boxData = file.BoxData;
        // Files without a stored status id are skipped, so their property keeps whatever selection
        // it already had.
        if (boxData != null && boxData.SelectedStatusId.HasValue && file.BoxData.SelectedStatusId.HasValue)
        {
          // The stored id is matched as text against the keys of the file's own status dropdown,
          // not against statusEntries; an id of 42 selects the entry keyed "42", and a null
          // dropdown or no match leaves the property unchanged.
          BoxPropertyDropdownEntry propertyDropdownEntry = file.BoxData.StatusDropdown?.Entries.Find(entry => entry.Key == file.BoxData.SelectedStatusId.Value.ToString());
          if (propertyDropdownEntry != null)
          {
            // Selected entry, selected key and text value are set together so the three stay in
            // step for later reads.
            pluginWeb_Property.DropdownValue.SelectedEntry = propertyDropdownEntry;
            pluginWeb_Property.DropdownValue.SelectedKey = propertyDropdownEntry.Key;
            pluginWeb_Property.TextValue = propertyDropdownEntry.DisplayValue;
          }
        }
      }
    }
  }

  public override PluginWeb_Property CreateProperty()
  {
    return new PluginWeb_Property
    {
      PropertyName = this.PropertyName(),
      RequiredForAssetTypes = this.RequiredForAssetTypes(),
      PropertyDefinitionMasterID = this.PropertyDefinitionMasterId(),
      PropertyType = this.PropertyType(),
      DropdownValue = new BoxPropertyDropdown()
      {
        Entries = this.statusEntries
      },
      TextValue = null
    };
  }

  public override bool TryGetDefault(
    ObjectSelection selection,
    PluginWeb_File file,
    out string overwriteErrorMessage)
  {
    // Reports success with an empty message and changes nothing on the file.
    overwriteErrorMessage = string.Empty;
    return true;
  }

  public override bool IsFolderAllowed(
    List<PluginWeb_Folder> folders,
    PluginWeb_File file)
  {
    return true;
  }

  public override string GetDisplayValue(PluginWeb_File file)
  {
    string strReqVal = DropdownPropertyDefinition.GetStatusDisplayValue(file);
    return strReqVal;
  }

  /// <summary>
  /// Availability depends only on the Flags2 check; the selection is not consulted.
  /// </summary>
  public override bool IsAvailable(ObjectSelection selection) => Flags2.IsEnabled();

  protected override bool TryParseValue(
    ObjectSelection selection,
    PluginWeb_File file,
    PluginWeb_Property property,
    object value,
    ref string errorMessage)
  {
    if (property == null)
    {
      errorMessage = StringTable.Get(-260643808);
      return false;
    }
    // Convert.ToString turns the value into the lookup key, so an integer 7 matches an entry keyed
    // "7", and a null value becomes an empty string that matches only an empty key.
    string key = Convert.ToString(value);
    BoxPropertyDropdownEntry propertyDropdownEntry = property.DropdownValue.Entries.Find(entry => entry.Key == key);
    if (propertyDropdownEntry == null)
    {
      // The unmatched raw value is formatted into the error text so the message can name it.
      errorMessage = string.Format(StringTable.Get(-260643897), value);
      return false;
    }
    property.DropdownValue.SelectedEntry = propertyDropdownEntry;
    property.DropdownValue.SelectedKey = propertyDropdownEntry.Key;
    property.TextValue = propertyDropdownEntry.DisplayValue;
    return true;
  }

  /// <summary>
  /// No per-file validation is done; every list passes.
  /// </summary>
  public override bool ValidateFiles(ObjectSelection selection, List<PluginWeb_File> files) => true;
}
