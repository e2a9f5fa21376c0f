/*
 * Builds and maintains a required dropdown property for model, IFC and drawing files being
 * uploaded. ProcessFiles runs once per file: for models and IFC files it fills the dropdown from a
 * report section's layers, and for drawings from a project section's items plus a default entry.
 * In both cases it preselects the entry whose Id matches a trimmed revision string. The static
 * helpers and the validation override later read or change the selection through the property
 * found by the same definition id. Validation replaces the selected entry with the one whose Key
 * matches the submitted value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Property handler whose dropdown entries and selection are rebuilt on each ProcessFiles call and
/// stored on the file's property object.
/// </summary>
internal sealed class CadFilePropertyProvider : FilePropertyHandler
{
    /// <summary>
    /// Builds a new default record on every call; AddDefaultEntry and IsDefaultSource both derive
    /// the default entry's key from its hash code.
    /// </summary>
    private static ProjectDataRecord CreateDefaultRecord()
    {
        ProjectDataRecord record = new ProjectDataRecord();
        record.Name = MessageCatalog.DefaultEntryText.GetText();
        record.Guid = string.Empty;
        record.SetPayload(ResourceStrings.LookupString(-337334869));
        return record;
    }

    public override string GetDisplayName()
    {
        return MessageCatalog.PropertyNameText.GetText();
    }

    /// <summary>
    /// Same id that GetDropdownDisplayValue, GetDropdownEntryId and GetSelectedEntry pass to
    /// GetPropertyIfExists, so changing it here alone would split the lookups.
    /// </summary>
    public override LongId GetPropertyDefinitionId()
    {
        return (LongId)(-997L);
    }

    public override List<ViewKind> GetAssetTypes()
    {
        return new List<ViewKind> { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing };
    }

    public override int GetPriority()
    {
        return 150;
    }

    public override int ExpectedSmallestAmbit()
    {
        return 10;
    }

    public override bool SupportsEditing()
    {
        return true;
    }

    public override PropertyKind GetAssetKind()
    {
        return PropertyKind.List;
    }

    /// <summary>
    /// Both values start null and are only set later by ProcessFiles or ValidateFileProperty.
    /// </summary>
    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        PluginWeb_Property property = new PluginWeb_Property();
        property.PropertyName = GetDisplayName();
        property.RequiredForAssetTypes = GetAssetTypes();
        property.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        property.PropertyType = GetAssetKind();
        property.DropdownValue = null;
        property.TextValue = null;
        return property;
    }

    public override bool CheckEditable(UploadPluginBase plugin, PluginWeb_File file, out string error)
    {
        error = string.Empty;
        return true;
    }

    /// <summary>
    /// Required only for files whose IsModel() is true, even though GetAssetTypes also lists IFC
    /// and Drawing; a null file is never required.
    /// </summary>
    public override bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        return file != null && file.IsModel();
    }

    public override bool IsRequired(UploadPluginBase plugin)
    {
        return true;
    }

    /// <summary>
    /// Builds the key the same way AddDefaultEntry does and compares it with the selected entry's
    /// Key; with no property or no selection the key is null and the result is false.
    /// </summary>
    public static bool IsDefaultSource(PluginWeb_File file)
    {
        string key = GetSelectedEntry(file)?.Key;
        int defaultKey = CreateDefaultRecord().GetHashCode();
        return key == defaultKey.ToString();
    }

    public static string GetDropdownDisplayValue(PluginWeb_File file)
    {
        PluginWeb_Property property = file?.GetPropertyIfExists((LongId)(-997L));
        if (property != null && property.DropdownValue != null)
        {
            return property.DropdownValue.SelectedEntry?.DisplayValue;
        }
        return null;
    }

    public static string GetDropdownEntryId(PluginWeb_File file)
    {
        PluginWeb_Property property = file?.GetPropertyIfExists((LongId)(-997L));
        if (property != null && property.DropdownValue != null)
        {
            return property.DropdownValue.SelectedEntry?.Id;
        }
        return null;
    }

    /// <summary>
    /// Returns null when the file, its property, its dropdown or its selection is missing, so
    /// callers must handle null.
    /// </summary>
    public static BoxPropertyDropdownEntry GetSelectedEntry(PluginWeb_File file)
    {
        PluginWeb_Property property = file?.GetPropertyIfExists((LongId)(-997L));
        if (property != null)
        {
            return property.DropdownValue?.SelectedEntry;
        }
        return null;
    }

    public override void ProcessFiles(UploadPluginBase plugin, List<PluginWeb_File> files)
    {
        foreach (PluginWeb_File file in files)
        {
            // The model is matched by either the source model guid or the native file guid; its
            // revision becomes the preferred entry Id for model and IFC files, and it may be null.
            CadModelFile model = plugin.GetUploadState2().GetModelFiles()
                .FirstOrDefault(m => m.GetOwner() == file.SourceModelGuid || m.GetOwner() == file.NativeFileGuid);
            // Files without this property are skipped entirely, including the warning at the end
            // of the loop.
            PluginWeb_Property property = FindPropertyFor(file);
            if (property == null)
            {
                continue;
            }

            if (file.FileAssetType == ViewKind.Model)
            {
                ReportSection section = plugin.GetUploadState().FindGroupByGuid(file.NativeFileGuid);
                // A missing section stops the guard here, so files later in the list are not
                // processed.
                ArgumentGuards.ThrowIfNull<ReportSection>(section, ResourceStrings.LookupString(-337321065), string.Empty);
                ApplyLayerDropdown(property, section, GetModelRevision(model));
            }
            else if (file.FileAssetType == ViewKind.IFC)
            {
                // IFC files take their layers from the first Model file in the upload list, not
                // from their own guid, while the revision still comes from the model matched
                // above.
                PluginWeb_File modelFile = plugin.GetUploadState2().Files.Find(f => f.FileAssetType == ViewKind.Model);
                if (modelFile != null)
                {
                    ReportSection section = plugin.GetUploadState().FindGroupByGuid(modelFile.NativeFileGuid);
                    ArgumentGuards.ThrowIfNull<ReportSection>(section, ResourceStrings.LookupString(-337321065), string.Empty);
                    ApplyLayerDropdown(property, section, GetModelRevision(model));
                }
                else
                {
                    Logger.LogDebug(string.Concat(ResourceStrings.LookupString(-337320998), file.NativeCadName, ResourceStrings.LookupString(-337321440)), null);
                }
            }
            else if (file.FileAssetType == ViewKind.Drawing)
            {
                ProjectSection projectSection = plugin.GetUploadState().FindDocumentByGuid(file.NativeFileGuid);
                ArgumentGuards.ThrowIfNull<ProjectSection>(projectSection, ResourceStrings.LookupString(-337321365), string.Empty);
                ExportRecord2 export = plugin.GetUploadState2().GetExportRecords()
                    .FirstOrDefault(e => e.GetOwner() == file.NativeFileGuid);
                // With no export record for the drawing the revision is null, so
                // ApplySectionDropdown falls back to its first entry.
                string revision = export != null ? UploadSettings.TrimTrailingMarker(export.GetRevision()) : null;
                ApplySectionDropdown(property, projectSection, revision);
            }

            // Still null when the asset type is none of the three handled kinds, when an IFC file
            // found no model file, or when ApplySectionDropdown returned early.
            if (property.DropdownValue == null)
            {
                Logger.LogWarning(string.Concat(ResourceStrings.LookupString(-337321304), file.NativeCadName, ResourceStrings.LookupString(-337321219)), null);
            }
        }
    }

    private static string GetModelRevision(CadModelFile model)
    {
        if (model == null)
        {
            return null;
        }
        return UploadSettings.TrimTrailingMarker(model.GetRevision());
    }

    /// <summary>
    /// Selection order: entry whose Id equals expectedEntryId, else the entry for the first layer
    /// with a non-blank Guid, else the first entry, else null. Example: with expectedEntryId "B"
    /// and entries A, B, B is picked whatever the layers say.
    /// </summary>
    private void ApplyLayerDropdown(PluginWeb_Property property, ReportSection section, string expectedEntryId)
    {
        BoxPropertyDropdown dropdown = BoxPropertyDropdownBuilder.CreateFromStrings<Layer>(section.GetLayers());
        dropdown.SelectedEntry = null;
        Layer sourceDefinition = section.GetLayers().Find(layer => !string.IsNullOrWhiteSpace(layer.Guid));
        // When no layer has a Guid the comparison is against null, so an entry whose Id is null
        // would be taken as the source entry.
        BoxPropertyDropdownEntry sourceEntry = dropdown.Entries.Find(entry => entry.Id == sourceDefinition?.Guid);
        if (sourceEntry != null)
        {
            // Only the source entry is tagged with the display name as its Details.
            sourceEntry.Details = GetDisplayName();
        }
        if (!string.IsNullOrEmpty(expectedEntryId))
        {
            BoxPropertyDropdownEntry match = dropdown.Entries.Find(entry => entry.Id == expectedEntryId);
            if (match != null)
            {
                dropdown.SelectedEntry = match;
            }
        }
        if (dropdown.SelectedEntry == null)
        {
            if (sourceEntry != null)
            {
                dropdown.SelectedEntry = sourceEntry;
            }
            else
            {
                // An empty layer list leaves the selection null, and the TextValue below becomes
                // null too.
                dropdown.SelectedEntry = dropdown.Entries.Count > 0 ? dropdown.Entries[0] : null;
            }
        }
        property.DropdownValue = dropdown;
        property.TextValue = dropdown.SelectedEntry?.DisplayValue;
    }

    private void ApplySectionDropdown(PluginWeb_Property property, ProjectSection section, string expectedId)
    {
        if (section?.GetItems() == null)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337321258), property.PropertyName, typeof(ProjectSection)), null);
            return;
        }
        if (property == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337314532), null);
            return;
        }
        BoxPropertyDropdown dropdown = BoxPropertyDropdownBuilder.CreateFromStrings<ProjectDataRecord>(section.GetItems());
        // The default entry is appended after the section items, so the first-entry fallback picks
        // an item whenever the section has at least one.
        AddDefaultEntry(dropdown);
        if (expectedId != null)
        {
            BoxPropertyDropdownEntry match = dropdown.Entries.Find(entry => entry?.Id == expectedId);
            if (match != null)
            {
                dropdown.SelectedEntry = match;
            }
            else
            {
                // An unmatched revision is only logged, and the fallback below still selects an
                // entry.
                Logger.LogWarning(string.Concat(new string[]
                {
                    ResourceStrings.LookupString(-337314459), section.Name,
                    ResourceStrings.LookupString(-337314476), expectedId,
                    ResourceStrings.LookupString(-337314399)
                }), null);
            }
        }
        if (dropdown.SelectedEntry == null)
        {
            dropdown.SelectedEntry = dropdown.Entries.Count > 0 ? dropdown.Entries[0] : null;
        }
        // An entry with a null or empty Id is shown with subtle font, marking a selection with no
        // real Id.
        property.IsFontSubtle = string.IsNullOrEmpty(dropdown.SelectedEntry?.Id);
        property.DropdownValue = dropdown;
        // Unlike the layer variant, this sets an empty string rather than null when nothing is
        // selected.
        property.TextValue = dropdown.SelectedEntry?.DisplayValue ?? string.Empty;
    }

    private static void AddDefaultEntry(BoxPropertyDropdown dropdown)
    {
        int key = CreateDefaultRecord().GetHashCode();
        // The default record's empty Guid is passed as the last argument of AddEntry.
        BoxPropertyDropdownBuilder.AddEntry(dropdown, key.ToString(), CreateDefaultRecord().Name, null, CreateDefaultRecord().Guid);
    }

    protected override bool ValidateFileProperty(UploadPluginBase plugin, PluginWeb_File file, PluginWeb_Property property, object value, ref string error)
    {
        bool result = false;
        if (property != null)
        {
            // The submitted value is matched by its string form against entry Keys, not Ids; for
            // example, value 42 matches Key "42".
            string expectedKey = Convert.ToString(value);
            BoxPropertyDropdownEntry entry = property.DropdownValue?.Entries.Find(e => e.Key == expectedKey);
            if (entry == null)
            {
                // An unknown key fails without adding anything to error, unlike the
                // missing-property branch.
                return false;
            }
            property.IsFontSubtle = string.IsNullOrEmpty(entry.Id);
            // DropdownValue is non-null here because a matching entry was found in it.
            property.DropdownValue.SelectedEntry = entry;
            property.TextValue = entry.DisplayValue;
            result = true;
        }
        else
        {
            error = string.Concat(error, ResourceStrings.LookupString(-337330567), file.NativeCadName, ResourceStrings.LookupString(-337314325));
        }
        return result;
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        return GetDropdownDisplayValue(file);
    }

    public override bool CanProcess(UploadPluginBase plugin, List<PluginWeb_File> files)
    {
        return true;
    }

    public override bool IsPropertyValueValid(PluginWeb_File file, PluginWeb_Property property, out string error)
    {
        bool valid = base.IsPropertyValueValid(file, property, out error);
        if (!valid)
        {
            // Any error text from the base check is replaced by the catalog's invalid-selection
            // message.
            error = MessageCatalog.InvalidSelectionText.GetText();
        }
        return valid;
    }
}
