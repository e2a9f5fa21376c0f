/*
 * Builds and selects a CAD dropdown property for model, IFC and drawing files. FillFileProperties
 * looks up each file's native CAD data through the upload context and fills the dropdown. Models
 * and IFC files get their entries from the model's options, and the IFC case reads the session's
 * first Model file. Drawings get their entries from view ports plus an extra "Model created"
 * default entry. Later, TryAssignValue reselects an entry by its Key, and the static getters read
 * the current selection back through the same property id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CadDropdownProperty : PluginPropertyBase
{
    /// <summary>
    /// Builds a fresh default entry on each call. Its hash code, written as a decimal string, is
    /// the Key that AddDefaultEntry stores and IsDefaultView compares against.
    /// </summary>
    private static ViewPortEntry GetUpdateDefault()
    {
        ViewPortEntry defaultUpdate = new();
        defaultUpdate.Name = FormatHelper.Translate("Model created");
        defaultUpdate.Guid = string.Empty;
        defaultUpdate.SetLastModifiedTimestamp(string.Empty);
        return defaultUpdate;
    }

    public override string PropertyName => FormatHelper.Translate("Tekla2019_Updates");

    public override EntityId PropertyDefinitionId => (EntityId)(-997);

    public override List<AssetFileType> AssetTypes =>
    [
        AssetFileType.Model,
        AssetFileType.IFC,
        AssetFileType.Drawing
    ];

    public override int SortOrder => 150;

    public override int DecimalPlaces => 10;

    public override bool IsSearchable => true;

    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Enum;

    public override PluginWeb_Property CreateProperty()
    {
        return new PluginWeb_Property
        {
            PropertyName = PropertyName,
            RequiredForAssetTypes = AssetTypeConverter.ToApiAssetTypes(AssetTypes),
            PropertyDefinitionMasterID = PropertyDefinitionId,
            PropertyType = PropertyType,
            DropdownValue = null,
            TextValue = null,
        };
    }

    public override bool TryGetFileValue(UploadContext context, PluginWeb_File file, out string logMessage)
    {
        logMessage = string.Empty;
        return true;
    }

    public override bool OnUploadCandidate(List<PluginWeb_Folder> folderStructure, PluginWeb_File file)
    {
        // Only non-null model files are upload candidates for this property.
        if (file == null || !file.IsModel())
        {
            return false;
        }

        return true;
    }

    public override bool CanUploadFile(UploadContext context)
    {
        return true;
    }

    /// <summary>
    /// For a null file or a file without a selection, the selected key is null, so this returns
    /// false.
    /// </summary>
    public static bool IsDefaultView(PluginWeb_File file)
    {
        var selectedKey = GetSelectedEntry(file)?.Key;
        var defaultHash = GetUpdateDefault().GetHashCode();
        return selectedKey == defaultHash.ToString();
    }

    public static string GetSelectedDisplayValue(PluginWeb_File file)
    {
        // Uses the same id as PropertyDefinitionId, so these getters read back what
        // FillFileProperties and TryAssignValue set.
        return file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry
            ?.DisplayValue;
    }

    public static string GetSelectedId(PluginWeb_File file)
    {
        return file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry?.Id;
    }

    public static CAD_DropdownEntry GetSelectedEntry(PluginWeb_File file)
    {
        return file?.GetPropertyIfExists((EntityId)(-997))?.DropdownValue?.SelectedEntry;
    }

    public override void FillFileProperties(UploadContext context, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            // Matches on either SourceModelGuid or NativeFileGuid. The file path of the matched
            // model is hashed into the key used to preselect an option.
            ModelRef modelRef = context.GetSession().GetModels()
                .FirstOrDefault(m => m.GetGuid() == file.SourceModelGuid || m.GetGuid() == file.NativeFileGuid);
            var plugProp = GetPluginPropertyIfExists(file);
            // Files that do not carry this property are skipped entirely, and no warning is logged
            // for them.
            if (plugProp == null) continue;

            if (file.FileAssetType == AssetFileType.Model)
            {
                CadModelInfo nativeCadRef = context.GetCadHandling().GetNativeCad(file.NativeFileGuid);
                ObjectValidator.AssertNotNull<CadModelInfo>(nativeCadRef, "Native file reference cannot be null.", string.Empty);
                ApplyModelOptions(plugProp, nativeCadRef, GetModelKey(modelRef));
            }
            else if (file.FileAssetType == AssetFileType.IFC)
            {
                // IFC files take their options from the session's first Model file. The
                // preselection key still comes from the modelRef matched for the IFC file itself.
                var mainModelFile = context.GetSession().Files.Find(f => f.FileAssetType == AssetFileType.Model);
                if (mainModelFile != null)
                {
                    CadModelInfo nativeCadRef = context.GetCadHandling().GetNativeCad(mainModelFile.NativeFileGuid);
                    ObjectValidator.AssertNotNull<CadModelInfo>(nativeCadRef, "Native file reference cannot be null.", string.Empty);
                    ApplyModelOptions(plugProp, nativeCadRef, GetModelKey(modelRef));
                }
                else
                {
                    // When there is no Model file in the session, the property is left untouched
                    // here, and the null-dropdown warning below then also fires.
                    Logger.Info(
                        "Could not determine the main model for " + file.NativeCadName + ", will set the metadata directly from the IFC file instead. Review Model setup / placement in IFC.",
                        null);
                }
            }
            else if (file.FileAssetType == AssetFileType.Drawing)
            {
                ViewDrawing nativeDrawingRef = context.GetCadHandling().GetNativeDrawing(file.NativeFileGuid);
                ObjectValidator.AssertNotNull<ViewDrawing>(nativeDrawingRef, "Native drawing reference cannot be null.", string.Empty);
                DrawingRef drawingRef = context.GetSession().GetDrawings()
                    .FirstOrDefault(d => d.GetGuid() == file.NativeFileGuid);
                // With no matching session drawing, the key is null. ApplyDrawingViewPorts then
                // skips key matching and selects the first entry.
                string drawingKey = drawingRef != null ? FileKeyHasher.ComputeKey(drawingRef.GetFilePath()) : null;
                ApplyDrawingViewPorts(plugProp, nativeDrawingRef, drawingKey);
            }

            // Any branch that did not set a dropdown, including other asset types, reaches this
            // warning.
            if (plugProp.DropdownValue == null)
            {
                Logger.Warning(
                    "Could not determine value based on native cad value for file " + file.NativeCadName + ".",
                    null);
            }
        }
    }

    /// <summary>
    /// Returns null when no session model matched, which turns off key-based preselection in
    /// ApplyModelOptions.
    /// </summary>
    private static string GetModelKey(ModelRef modelRef)
    {
        if (modelRef == null)
            return null;

        return FileKeyHasher.ComputeKey(modelRef.GetFilePath());
    }

    /// <summary>
    /// Chooses the selection in priority order: the entry whose Id equals selectedKey, then the
    /// active option's entry, then the first entry, then null. For example, with entries A and B
    /// where B is active and the key matches neither, B is selected.
    /// </summary>
    private void ApplyModelOptions(PluginWeb_Property plugProp, CadModelInfo modelInfo, string selectedKey)
    {
        CAD_Dropdown container = DropdownHelper.CreateDropdown<DropdownOption>(modelInfo.GetOptions());
        // Clears any selection the helper may have made, so the priority rules below alone decide
        // the selection.
        container.SelectedEntry = null;

        DropdownOption activeOption = modelInfo.GetOptions().Find(option => option.IsActive());
        // The active option is matched by its Guid against entry Ids. Only that entry gets
        // PropertyName written into Details.
        CAD_DropdownEntry activeEntry = container.Entries.Find(ent => ent.Id == activeOption?.Guid);
        if (activeEntry != null)
            activeEntry.Details = PropertyName;

        if (!string.IsNullOrEmpty(selectedKey))
        {
            CAD_DropdownEntry selected = container.Entries.Find(ent => ent.Id == selectedKey);
            if (selected != null)
                container.SelectedEntry = selected;
        }

        if (container.SelectedEntry == null)
        {
            if (activeEntry != null)
                container.SelectedEntry = activeEntry;
            else
                container.SelectedEntry = container.Entries.Count > 0 ? container.Entries[0] : null;
        }

        plugProp.DropdownValue = container;
        // TextValue mirrors the chosen entry's display text, or null when the dropdown is empty.
        plugProp.TextValue = container.SelectedEntry?.DisplayValue;
    }

    private void ApplyDrawingViewPorts(PluginWeb_Property plugProp, ViewDrawing drawing, string viewKey)
    {
        if (drawing?.ViewPorts == null)
        {
            Logger.Error(string.Format("Could not set {0}: no view ports found on {1}.", plugProp.PropertyName, typeof(ViewDrawing)), null);
            return;
        }

        if (plugProp == null)
        {
            Logger.Error("Property cannot be null.", null);
            return;
        }

        // View port entries are created first, and then the default entry is added through
        // AddDefaultEntry.
        CAD_Dropdown container = DropdownHelper.CreateDropdown<ViewPortEntry>(drawing.ViewPorts);
        AddDefaultEntry(container);

        if (viewKey != null)
        {
            // An unmatched key logs a warning and falls back to the first entry below.
            CAD_DropdownEntry selected = container.Entries.Find(ent => ent?.Id == viewKey);
            if (selected != null)
                container.SelectedEntry = selected;
            else
                Logger.Warning("Could not find view port in " + drawing.Name + " matching '" + viewKey + "'.", null);
        }

        if (container.SelectedEntry == null)
            container.SelectedEntry = container.Entries.Count > 0 ? container.Entries[0] : null;

        // A subtle font marks a selection with no Id. The default entry is created from an empty
        // Guid.
        plugProp.IsFontSubtle = string.IsNullOrEmpty(container.SelectedEntry?.Id);
        plugProp.DropdownValue = container;
        // Unlike the model path, an empty selection gives an empty string here rather than null.
        plugProp.TextValue = container.SelectedEntry?.DisplayValue ?? string.Empty;
    }

    private static void AddDefaultEntry(CAD_Dropdown container)
    {
        // GetUpdateDefault is called three times, and each call builds a new instance. The name
        // and Guid come from those separate instances.
        int modelHashCode = GetUpdateDefault().GetHashCode();
        string modelHashCodeString = modelHashCode.ToString();

        DropdownHelper.SetEntry(container, modelHashCodeString, GetUpdateDefault().Name, null, GetUpdateDefault().Guid);
    }

    protected override bool TryAssignValue(
        UploadContext context,
        PluginWeb_File file,
        PluginWeb_Property plugProp,
        object selectedKey,
        ref string logMessage)
    {
        bool assignedFromSource = false;

        if (plugProp != null)
        {
            // Convert.ToString turns a null key into an empty string, so a null key matches only
            // an entry whose Key is empty.
            string key = Convert.ToString(selectedKey);
            var selected = plugProp.DropdownValue?.Entries.Find(ent => ent.Key == key);
            // A key with no matching entry, or a missing dropdown, returns false and leaves
            // logMessage unchanged.
            if (selected == null)
                return false;

            plugProp.IsFontSubtle = string.IsNullOrEmpty(selected.Id);
            plugProp.DropdownValue.SelectedEntry = selected;
            plugProp.TextValue = selected.DisplayValue;
            assignedFromSource = true;
        }
        else
        {
            // Appends to the caller's message rather than replacing it.
            logMessage = logMessage + "Failed to retrieve property from " + file.NativeCadName + ": property is missing.";
        }

        return assignedFromSource;
    }

    public override string GetNativeCadValueString(PluginWeb_File file)
    {
        return GetSelectedDisplayValue(file);
    }

    public override bool CanProcessFiles(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }

    public override bool TryResolveValue(PluginWeb_File file, PluginWeb_Property prop, out string disableReason)
    {
        // Keeps the base decision and only replaces the reason with a translated text when the
        // value cannot be resolved.
        var x = base.TryResolveValue(file, prop, out disableReason);

        if (!x)
            disableReason = FormatHelper.Translate("Value cannot be changed for this file");

        return x;
    }
}
