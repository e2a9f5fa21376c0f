/*
 * Provides the "Repository" dropdown property for model, IFC and drawing files and fills it from
 * the building model held in the plugin context. PopulateFileProperties sorts each file by asset
 * type and hands a geometry selection to PopulateModelDropdown or PopulateDrawingDropdown. Each of
 * those builds a dropdown and picks a selected entry. ApplyDropdownKey later changes that
 * selection by entry key. The static lookups read the chosen entry back through the same fixed
 * property ID, and HasMatchingModelKey uses the key of the shared static modelEntry.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ModelAssetPropertyProvider : PropertyProviderBase
  {
    /// <summary>
    /// Fixed ID shared by CreateProperty and every static lookup, so a property written here can be
    /// found again by GetPropertyIfExists.
    /// </summary>
    private static readonly PropertyDefinitionId RepositoryPropertyId = (PropertyDefinitionId)(-997L);

    /// <summary>
    /// Built once in the static constructor. Its hash code, as a string, is passed to gfa for
    /// drawing dropdowns and is compared against entry keys in HasMatchingModelKey, so both places
    /// derive it from this one instance.
    /// </summary>
    private static readonly ViewPort modelEntry;

    private readonly string details;

    /// <summary>
    /// Kept per instance and attached as Details to the model entry matched through dfi in
    /// PopulateModelDropdown.
    /// </summary>
    public ModelAssetPropertyProvider() => this.details = ResourceLoader.isn(StringTable.GetString(258904545));

    static ModelAssetPropertyProvider()
    {
      ViewPort entry = new ViewPort()
      {
        Name = StringTable.GetString(258904563),
        Guid = string.Empty
      };
      entry.gbe(StringTable.GetString(258886775));
      ModelAssetPropertyProvider.modelEntry = entry;
    }

    public override string GetPropertyName() => this.details;

    public override PropertyDefinitionId GetPropertyDefinitionId() => ModelAssetPropertyProvider.RepositoryPropertyId;

    public override List<FileAssetType> GetRequiredAssetTypes() => new List<FileAssetType>()
    {
      FileAssetType.Model,
      FileAssetType.IFC,
      FileAssetType.Drawing
    };

    public override int __n754ecbe88cd0b9645951750b() => 150;

    public override int GetMaxEntryCount() => 10;

    public override PropertyTypeEnum GetPropertyType() => PropertyTypeEnum.Enum;

    public override PluginWeb_Property CreateProperty()
    {
      // Dropdown and text values start null here; PopulateFileProperties fills them later.
      PluginWeb_Property pluginWebProperty = new PluginWeb_Property();
      pluginWebProperty.PropertyName = this.GetPropertyName();
      pluginWebProperty.RequiredForAssetTypes = CollectionHelper.bbf(this.GetRequiredAssetTypes());
      pluginWebProperty.PropertyDefinitionMasterID = this.GetPropertyDefinitionId();
      pluginWebProperty.PropertyType = this.GetPropertyType();
      pluginWebProperty.DropdownValue = (CAD_Dropdown) null;
      pluginWebProperty.TextValue = (string) null;
      return pluginWebProperty;
    }

    public override bool __n05ed1040651199aefe945e1b(
      PluginContext context,
      PluginWeb_File f,
      out string message)
    {
      message = string.Empty;
      return true;
    }

    public override bool __n6b0ccc2a83b3b0a5bb64feac(
      List<PluginWeb_Folder> folders,
      PluginWeb_File f)
    {
      return false;
    }

    public override bool IsEnabled(PluginContext context) => true;

    public static bool HasMatchingModelKey(PluginWeb_File f)
    {
      // A missing file, property, dropdown or selection gives a null key, which never equals the
      // number string, so the result is false.
      string selectedKey = ModelAssetPropertyProvider.GetSelectedDropdownEntry(f)?.Key;
      int key = ModelAssetPropertyProvider.modelEntry.GetHashCode();
      return selectedKey == key.ToString();
    }

    public static string GetDropdownDisplayValue(PluginWeb_File file)
    {
      return file?.GetPropertyIfExists(ModelAssetPropertyProvider.RepositoryPropertyId)?.DropdownValue?.SelectedEntry?.DisplayValue;
    }

    public static string GetDropdownEntryId(PluginWeb_File file)
    {
      return file?.GetPropertyIfExists(ModelAssetPropertyProvider.RepositoryPropertyId)?.DropdownValue?.SelectedEntry?.Id;
    }

    public static CAD_DropdownEntry GetSelectedDropdownEntry(PluginWeb_File file)
    {
      return file?.GetPropertyIfExists(ModelAssetPropertyProvider.RepositoryPropertyId)?.DropdownValue?.SelectedEntry;
    }

    public override void PopulateFileProperties(
      PluginContext context,
      List<PluginWeb_File> fileList)
    {
      ViewBuildingModel buildingModel = context.hkv().jra().BuildingModel;
      // Sheets come before views in this list, so when both share a DrawingExternalID, Find at 128
      // returns the sheet.
      List<ViewFragment> list = context.hkv().jra().Sheets.Concat<ViewFragment>((IEnumerable<ViewFragment>) context.hkv().jra().Views).ToList<ViewFragment>();
      foreach (PluginWeb_File file in fileList)
      {
        // Files for which crd returns null are skipped entirely, with no log entry.
        PluginWeb_Property f = this.crd(file);
        if (f != null)
        {
          if (file.FileAssetType == FileAssetType.Model)
          {
            hq modelAsset = context.hkv().jrn(file.Guid);
            this.PopulateModelDropdown(f, modelAsset, this.GetMainGeometrySelection(buildingModel));
          }
          else if (file.FileAssetType == FileAssetType.IFC)
          {
            // An IFC file borrows the first model-type file found in this list. Its own Guid is
            // not used for the asset lookup.
            PluginWeb_File pluginWebFile = context.hkv().dje_qDQLXZT2V3XYRUE6S25E2XWY8Q2_ejd.Find((Predicate<PluginWeb_File>) (candidate => candidate.FileAssetType == FileAssetType.Model));
            if (pluginWebFile != null)
            {
              hq modelAsset = context.hkv().jrn(pluginWebFile.Guid);
              this.PopulateModelDropdown(f, modelAsset, this.GetMainGeometrySelection(buildingModel));
            }
            else
              Diagnostics2.bch().bcm("Did not find a model for IFC " + file.Name + ". The property Repository must be manually populated.", (Exception) null, false, true);
          }
          else if (file.FileAssetType == FileAssetType.Drawing)
          {
            FileRecord drawingRecord = context.hkv().jrq(file.Guid);
            ViewFragment viewFragment = list.Find((Predicate<ViewFragment>) (fragment => fragment.DrawingExternalID == file.ExternalID));
            // No matching fragment gives null, which makes PopulateDrawingDropdown default to the
            // first entry.
            string geometrySelection = viewFragment != null ? asq.len(viewFragment.GeometrySelection) : (string) null;
            this.PopulateDrawingDropdown(f, drawingRecord, geometrySelection, context.hkv().nyz.ExternalID);
          }
          // This also fires for any asset type not handled above, since nothing sets its dropdown.
          if (f.DropdownValue == null)
            Diagnostics2.bch().bcm("Did not find property value for " + file.Name + ". The property Repository must be manually populated.", (Exception) null, false, true);
        }
      }
    }

    private string GetMainGeometrySelection(ViewBuildingModel buildingMdl)
    {
      // A null building model or a missing main upload both end in a null selection.
      ViewFragment mainUpload = buildingMdl != null ? buildingMdl.MainUpload : (ViewFragment) null;
      if (mainUpload == null)
        return (string) null;
      return asq.len(mainUpload.GeometrySelection);
    }

    private void PopulateModelDropdown(PluginWeb_Property property, hq asset, string geometrySelection)
    {
      CAD_Dropdown localCopy = LevelLabelFormatter.gfb<jd>(asset.dbb());
      // The selection is cleared so that only the rules below decide it.
      localCopy.SelectedEntry = (CAD_DropdownEntry) null;
      jd assetDrawing = asset.dbb().Find((Predicate<jd>) (drawing => drawing.dfi()));
      // If no drawing passes dfi, assetDrawing is null and the comparison runs against a null
      // Guid.
      CAD_DropdownEntry cadDropdownEntry1 = localCopy.Entries.Find((Predicate<CAD_DropdownEntry>) (entry => entry.Id == assetDrawing?.Guid));
      if (cadDropdownEntry1 != null)
        cadDropdownEntry1.Details = this.details;
      // An empty or null selection is skipped. For example, with entries A, B and C and selection
      // "B", B is chosen; with "Z", the fallback below runs.
      if (!string.IsNullOrEmpty(geometrySelection))
      {
        CAD_DropdownEntry cadDropdownEntry2 = localCopy.Entries.Find((Predicate<CAD_DropdownEntry>) (entry => entry.Id == geometrySelection));
        if (cadDropdownEntry2 != null)
          localCopy.SelectedEntry = cadDropdownEntry2;
      }
      // Fallback order: the dfi-matched entry, then the first entry, then null for an empty list.
      if (localCopy.SelectedEntry == null)
      {
        if (cadDropdownEntry1 != null)
          localCopy.SelectedEntry = cadDropdownEntry1;
        else
          localCopy.SelectedEntry = localCopy.Entries.Count > 0 ? localCopy.Entries[0] : (CAD_DropdownEntry) null;
      }
      property.DropdownValue = localCopy;
      // The text mirrors the selected entry's DisplayValue, or is null when nothing is selected.
      property.TextValue = localCopy.SelectedEntry?.DisplayValue;
    }

    private void PopulateDrawingDropdown(PluginWeb_Property property, FileRecord drawing, string geometrySelection, string jobId)
    {
      CAD_Dropdown localCopy = LevelLabelFormatter.gfb<ViewPort>(drawing.ViewPorts);
      // Adds the modelEntry item to every drawing dropdown, so the list of choices is never only
      // the viewports.
      LevelLabelFormatter.gfa(localCopy, ModelAssetPropertyProvider.modelEntry.GetHashCode().ToString(), ModelAssetPropertyProvider.modelEntry.Name, (string) null, ModelAssetPropertyProvider.modelEntry.Guid);
      if (geometrySelection != null)
      {
        // An entry matches either on its raw Id or on the ID that jtw builds from it with the job
        // ID.
        CAD_DropdownEntry cadDropdownEntry = localCopy.Entries.Find((Predicate<CAD_DropdownEntry>) (entry => entry.Id == geometrySelection || ExternalIdGenerator.jtw(entry.Id, jobId, (string) null) == geometrySelection));
        if (cadDropdownEntry != null)
          localCopy.SelectedEntry = cadDropdownEntry;
      }
      else
        localCopy.SelectedEntry = localCopy.Entries.Count > 0 ? localCopy.Entries[0] : (CAD_DropdownEntry) null;
      property.DropdownValue = localCopy;
      property.TextValue = localCopy.SelectedEntry?.DisplayValue;
    }

    protected override bool ApplyDropdownKey(
      PluginContext context,
      PluginWeb_File file,
      PluginWeb_Property property,
      object value,
      ref string error)
    {
      bool flag = false;
      if (property != null)
      {
        // Matching is by Key, not Id. The cast means value must be a string or null. A null
        // DropdownValue makes the lookup null, so the method returns false.
        CAD_DropdownEntry cadDropdownEntry = property.DropdownValue?.Entries.Find((Predicate<CAD_DropdownEntry>) (entry => entry.Key == (string) value));
        // An unmatched key returns false without adding anything to error.
        if (cadDropdownEntry == null)
          return false;
        property.DropdownValue.SelectedEntry = cadDropdownEntry;
        property.TextValue = cadDropdownEntry.DisplayValue;
        flag = true;
      }
      else
        error = error + file.Name + ": Did not find the property.\n";
      return flag;
    }

    /// <summary>
    /// Reads the stored selection only and does not recompute anything.
    /// </summary>
    public override string GetDisplayValue(PluginWeb_File f) => ModelAssetPropertyProvider.GetDropdownDisplayValue(f);

    public override bool IsUploadAllowed(
      PluginContext context,
      List<PluginWeb_File> fileList)
    {
      return true;
    }
  }
