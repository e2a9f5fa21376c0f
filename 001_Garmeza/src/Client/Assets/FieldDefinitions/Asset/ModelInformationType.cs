/*
 * Manages a required enum property for model, IFC and drawing assets whose value is a dropdown of
 * viewports. ApplyFileProperties builds the dropdown for each file from the viewports of its model
 * or drawing and chooses an initial selection. TrySetDropdownValue later changes that selection by
 * entry key, and GetWriteValue returns the selected display value. The static helpers look the
 * property up by the fixed id that GetPropertyDefinitionId also returns, so the two must stay
 * equal. Drawings also get a default viewport entry, keyed by the hash string that
 * IsDefaultViewPort compares against.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

sealed class ViewPortPropertyProvider : PropertyDefinitionBase
{
    /// <summary>
    /// Each call builds a new placeholder viewport with an empty Guid; its Name, Guid and hash code
    /// supply the default dropdown entry.
    /// </summary>
    private static ViewPort CreateDefaultViewPort()
    {
        var viewPort = new ViewPort();
        viewPort.Name = StringResolver.Resolve(StringTable.Get(-587868707));
        viewPort.Guid = string.Empty;
        viewPort.SetDescription(StringTable.Get(-587919229));

        return viewPort;
    }

    public override string GetDisplayName() => StringResolver.Resolve("Information type");

    public override EntityId GetPropertyDefinitionId() => (EntityId)(-997);

    public override List<AssetType> GetRequiredAssetTypes() => new List<AssetType> 
    {
        AssetType.Model,
        AssetType.IFC,
        AssetType.Drawing
    };

    public override int GetSettingsCacheDurationInSeconds() => 150;

    public override int GetMinimumLength() => 10;

    public override bool IsRequired() => true;
    public override PropertyTypeEnum GetPropertyType() => PropertyTypeEnum.Enum;

    public override PluginWeb_Property CreateProperty()
    {
        var fieldSettings = new PluginWeb_Property();
        fieldSettings.PropertyName = GetDisplayName();
        fieldSettings.RequiredForAssetTypes = AssetTypeConverter.ToRpcAssetTypes(GetRequiredAssetTypes());
        fieldSettings.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        fieldSettings.PropertyType = GetPropertyType();

        fieldSettings.DropdownValue = null;
        fieldSettings.TextValue = null;

        return fieldSettings;
    }
    public override bool TryValidateFile(UploadContext context, PluginWeb_File file, out string reason)
    {
        reason = string.Empty;
        var isExported = true;
        return isExported;
    }

    public override bool IsFileEligible(List<PluginWeb_Folder> files, PluginWeb_File currentFile)
    {
        // Comparing with true makes a null file, or a null IsModel result, count as ineligible.
        if (currentFile?.IsModel() == true)
        {
            return true;
        }
        return false;
    }

    public override bool RequiresReimport(UploadContext context)
    {
        return true;
    }

    public static bool IsDefaultViewPort(PluginWeb_File file)
    {
        // The hash is turned into a string because dropdown entry keys are compared as strings.
        int hashCode = CreateDefaultViewPort().GetHashCode();
        return GetSelectedDropdownEntry(file)?.Key == hashCode.ToString();
    }

    /// <summary>
    /// These helpers return null if the file, the property, its dropdown or the selection is
    /// missing.
    /// </summary>
    public static string GetDropdownDisplayValue(PluginWeb_File file) => file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry?.DisplayValue;
    public static string GetDropdownEntryId(PluginWeb_File file) => file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry?.Id;
    public static CAD_DropdownEntry GetSelectedDropdownEntry(PluginWeb_File file) => file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry;


    public override void ApplyFileProperties(UploadContext context, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            // The asset may match on either the source model guid or the file's own guid; when
            // nothing matches, GetAssetID gives null and no preferred entry is chosen.
            var asset = context.GetCatalog().GetAssetModels().FirstOrDefault(a => a.GetNativeGuid() == file.SourceModelGuid || a.GetNativeGuid() == file.NativeFileGuid);
            var assetIdProperty = GetExistingProperty(file);
            if (assetIdProperty == null) continue;

            if (file.FileAssetType == AssetType.Model)
            {
                var model = context.TeklaModel().GetModel(file.NativeFileGuid);
                Checks.NullCheck(model, StringTable.Get(-587869173), string.Empty); 
                __WritePropertiesToModels(assetIdProperty, model, GetAssetID(asset));
                
            }
            else if (file.FileAssetType == AssetType.IFC)
            {
                // An IFC file takes its viewports from the first Model-type file in the catalog,
                // not from a model tied to this IFC.
                var pluginWeb_file = context.GetCatalog().Files.Find(p => p.FileAssetType == AssetType.Model);

                if (pluginWeb_file != null)
                {
                    var model = context.TeklaModel().GetModel(pluginWeb_file.NativeFileGuid);
                    Checks.NullCheck(model, StringTable.Get(-587869173), string.Empty);
                    __WritePropertiesToModels(assetIdProperty, model, GetAssetID(asset));
                }
                else
                {
                    Logger.Error($"IFC {file.NativeCadName} cannot be matched against Revit Model", null);
                }
            }
            else if (file.FileAssetType == AssetType.Drawing)
            {
                var drawing = context.TeklaModel().GetDrawing(file.NativeFileGuid);
                Checks.NullCheck(drawing, StringTable.Get(-587869001), string.Empty);

                // The layout's file type name becomes the preferred entry id; without a layout,
                // __WritePropertiesToDrawing falls back to the first entry.
                var layout = context.GetCatalog().GetDrawingEntries().FirstOrDefault(l => l.GetNativeGuid() == file.NativeFileGuid);

                var layoutAssetId = layout != null ? FileTypeNamer.GetName(layout.GetFileType()) : null;
                __WritePropertiesToDrawing(assetIdProperty, drawing, layoutAssetId);
            }

            // DropdownValue is still null when the asset type matched no branch, when no model
            // file existed for an IFC, or when the drawing had no viewports.
            if (assetIdProperty.DropdownValue == null)
            {
                Logger.Warning(StringTable.Get(-587868942) + file.NativeCadName + StringTable.Get(-587869411), null);
            }
        }
    }

    private static string GetAssetID(AssetModel asset)
    {
        return asset == null ? null : FileTypeNamer.GetName(asset.GetFileType());
    }

    private void __WritePropertiesToModels(PluginWeb_Property assetIdProperty, CadModel model, string modelObjectAssetId)
    {
        // Selection order: the entry whose Id equals the asset id, then the enabled viewport's
        // entry, then the first entry, then null. Example: entries A and B, asset id X absent, B
        // enabled, so B is selected.
        CAD_Dropdown assetIdDropdown = DropdownHelper.WrapAsDropdown(model.GetViewPorts());

        // Cleared so that only the rules below decide the selection.
        assetIdDropdown.SelectedEntry = null;

        var viewPort = model.GetViewPorts().Find(v => v.IsEnabled());
        var viewPortEntry = assetIdDropdown.Entries.Find(e => e.Id == viewPort?.Guid);
        if (viewPortEntry != null)
        {
            // Only the enabled viewport's entry gets the property's display name as its Details.
            viewPortEntry.Details = GetDisplayName();
        }

        if (!string.IsNullOrEmpty(modelObjectAssetId))
        {
            var entry = assetIdDropdown.Entries.Find(e => e.Id == modelObjectAssetId);

            if (entry != null)
            {
                assetIdDropdown.SelectedEntry = entry;
            }
        }

        if (assetIdDropdown.SelectedEntry == null)
        {
            if (viewPortEntry != null)
            {
                assetIdDropdown.SelectedEntry = viewPortEntry;
            }
            else
            {
                assetIdDropdown.SelectedEntry = assetIdDropdown.Entries.Count > 0 ? assetIdDropdown.Entries[0] : null;
            }
        }

        assetIdProperty.DropdownValue = assetIdDropdown;
        // TextValue mirrors the selection and is null when the dropdown has no entries.
        assetIdProperty.TextValue = assetIdDropdown.SelectedEntry?.DisplayValue;
    }
    private void __WritePropertiesToDrawing(PluginWeb_Property assetIdProperty, CadDrawing drawing, string modelAssetId)
    {
        // Returning early leaves the property's dropdown untouched, which the caller then reports
        // as a warning.
        if (drawing?.ViewPorts == null)
        {
            Logger.Info(string.Format(StringTable.Get(-587869372), assetIdProperty.PropertyName, typeof(CadDrawing)), null);
            return;
        }

        if (assetIdProperty == null)
        {
            Logger.Info(StringTable.Get(-587869314), null);
            return;
        }

        CAD_Dropdown dropdown = DropdownHelper.WrapAsDropdown(drawing.ViewPorts);

        // The default entry is added before selecting, so it can be chosen by the first-entry
        // fallback.
        __AddDefaultViewPortEntry(dropdown);

        if (modelAssetId != null)
        {
            var entry = dropdown.Entries.Find(e => e?.Id == modelAssetId);
            if (entry != null)
            {
                dropdown.SelectedEntry = entry;
            }
            else
            {
                Logger.Warning(StringTable.Get(-587869259) + drawing.Name + StringTable.Get(-587869242) + modelAssetId + StringTable.Get(-587869191), null);
            }
        }

        if (dropdown.SelectedEntry == null)
        {
            dropdown.SelectedEntry = dropdown.Entries.Count > 0 ? dropdown.Entries[0] : null;
        }

        // A selection without an Id is shown in subtle font.
        assetIdProperty.IsFontSubtle = string.IsNullOrEmpty(dropdown.SelectedEntry?.Id);
        assetIdProperty.DropdownValue = dropdown;
        assetIdProperty.TextValue = dropdown.SelectedEntry?.DisplayValue ?? string.Empty;
    }

    private static void __AddDefaultViewPortEntry(CAD_Dropdown dropdown)
    {
        DropdownHelper.ConfigureSwitchTypeDropdown(dropdown, CreateDefaultViewPort().GetHashCode().ToString(), CreateDefaultViewPort().Name, null, CreateDefaultViewPort().Guid);
    }

    /// <summary>
    /// Entries are matched by Key, not Id. An unknown key returns false without adding a reason,
    /// and a missing property appends a reimport reason and returns false.
    /// </summary>
    protected override bool TrySetDropdownValue(UploadContext context, PluginWeb_File file, PluginWeb_Property fileAssetIdProperty, object property, ref string requiresReImportReason)
    {
        var found = false;
        if (fileAssetIdProperty != null)
        {
            string val = System.Convert.ToString(property);
            CAD_DropdownEntry entry = 
                    fileAssetIdProperty.DropdownValue?.Entries.Find(e => e.Key == val);
            if (entry == null)
            {
                return false;
            }

            fileAssetIdProperty.IsFontSubtle = string.IsNullOrEmpty(entry.Id);

            fileAssetIdProperty.DropdownValue.SelectedEntry = entry;
            fileAssetIdProperty.TextValue = entry.DisplayValue;
            found = true;
        }
        else
        {
            requiresReImportReason += StringTable.Get(-587915629) + file.NativeCadName + StringTable.Get(-587869641);
        }

        return found;
    }

    /// <summary>
    /// Writes the selected display value; null when nothing is selected.
    /// </summary>
    public override string GetWriteValue(PluginWeb_File file) => GetDropdownDisplayValue(file);

    public override bool IsUploadAllowed(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }

    public override bool HasValidValue(PluginWeb_File file, PluginWeb_Property property, out string reason)
    {
        // The base class decides validity; only the reason text is replaced when the check fails.
        var isValid = base.HasValidValue(file, property, out reason);
        if (!isValid)
        {
            reason = StringResolver.Resolve(StringTable.Get(-587869606));
        }

        return isValid;
    }
}
