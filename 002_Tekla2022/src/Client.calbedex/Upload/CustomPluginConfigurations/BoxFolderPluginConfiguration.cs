/*
 * Provides a hidden per-file dropdown property that links a drawing or view file to one folder
 * from the settings store. The file-link store records these links and will not link a folder to a
 * file while another file already holds it. After connecting, or when a related config value
 * changes, SetFolderProperty clears the file's link and checks editability. It then rebuilds the
 * dropdown from the collected folders and selects the requested key through TrySetDropdownValue,
 * which records or clears the link in WritePropertyValue. GetEditableFiles refreshes each entry's
 * disabled state across files, and two shared static placeholder dropdowns stand in when nothing
 * is selected or no folders exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload;

internal sealed class BoxFolderPropertyHandler : FilePluginBase
{
    /// <summary>
    /// Shared placeholder instances that several properties can reference at once.
    /// TrySetDropdownValue compares against them by reference and copies them before changing the
    /// selection, so the shared objects themselves are not altered.
    /// </summary>
    private static BoxPropertyDropdown NoFolderDropdown;
    private static BoxPropertyDropdown EmptyDropdown;

    static BoxFolderPropertyHandler()
    {
        // Both placeholders use the same id for their single entry, and IsValidBoxFolder rejects
        // that id, so selecting a placeholder never produces a folder link.
        NoFolderDropdown = CreateSingleDropdown(StringPool.GetString(744371938), CommandFactory.BoxFolderPluginConfiguration_NoFolderSelected.Translate());
        EmptyDropdown = CreateSingleDropdown(StringPool.GetString(744371938), CommandFactory.BoxFolderPluginConfiguration_NoFoldersAvailable.Translate());
    }

    public override string GetPluginName() => CommandFactory.BoxFolderPluginConfiguration_Name.Translate();
    /// <summary>
    /// GetRequiredValue looks the property up by this same id, so the two values must stay equal.
    /// </summary>
    public override LongId GetPropertyDefinitionMasterId() => (LongId)(-985L);
    public override List<ResourceKind> GetAllowedAssetTypes() => new  () { ResourceKind.Drawing, ResourceKind.View };
    public override int GetSortOrder() => 300;
    public override int GetVersion() => 10;
    public override bool IsSupported() => true;
    public override PropertyType GetFileTypeInfo() => PropertyType.List;
    public override string GetDescription()
        => CommandFactory.BoxFolderPluginConfiguration_Description.Translate();
    public override bool ShouldShowInDialog()
        => false;
    public override PluginWeb_Property CreateProperty()
    {
         return new PluginWeb_Property
         {
            PropertyName = GetPluginName(),
            RequiredForAssetTypes = GetAllowedAssetTypes(),
            PropertyDefinitionMasterID = GetPropertyDefinitionMasterId(),
            PropertyType = GetFileTypeInfo(),
            DropdownValue = NoFolderDropdown,
        };
    }
    /// <summary>
    /// Checks run in a fixed order and the first failure supplies the reason. For example, a file
    /// with no folder id gets the plugin description as its reason even if it was also uploaded
    /// manually. On success the reason is an empty string, not null.
    /// </summary>
    public override bool CheckEditable(UploadPluginBase fileStructure, PluginWeb_File model, out string reasonIfNotEditable)
    {
        if (!HasFolderId(model))
        {
            reasonIfNotEditable = GetDescription();
            return false;
        }
        if (HasModelBeenUploadedManually(model))
        {
            reasonIfNotEditable = CommandFactory.FileManageDialog_PropertyWillNotUpdateBecauseFileManuallyUploaded.Translate();
            return false;
        }
        if (!HasWriteAccess(fileStructure, model))
        {
            reasonIfNotEditable = CommandFactory.General_NoValidWriteAccessToCadObject.Translate();
            return false;
        }
        reasonIfNotEditable = string.Empty;
        return true;
    }
    private static bool HasModelBeenUploadedManually(PluginWeb_File model)
    {
        // Any non-empty LastUpload value counts as a manual upload.
        return !string.IsNullOrEmpty(model.LastUpload);
    }
    private static bool HasFolderId(PluginWeb_File model)
    {
        return model.BoxData.FolderId.HasValue;
    }
    /// <summary>
    /// Returns false when disconnected or when the file has no folder id. Otherwise it searches
    /// each root folder tree for that id, takes the first match, and uses its write permission. A
    /// null folder list yields no match and therefore false.
    /// </summary>
    private static bool HasWriteAccess(UploadPluginBase fileStructure, PluginWeb_File? model)
    {
        if (!ServiceLocator2.IsConnected())
            return false;
        var cool = model?.BoxData?.FolderId;
        if (!cool.HasValue)
            return false;
        var p = fileStructure.GetSettingsStore().GetFolders()?
            .Select(folder => FolderPathBuilder.FindFolder(folder, cool.Value))
            .FirstOrDefault(folder => folder != null);
        return p != null && p.HasWritePermission;
    }
    /// <summary>
    /// Together with ShouldShowInDialog and IsRequiredFor returning false, the property is never
    /// offered or demanded through the general dialog path and is driven only by the callbacks
    /// below.
    /// </summary>
    public override bool IsApplicable(UploadPluginBase fileStructure)
    {
         return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File model)
    {
         return false;
    }

    /// <summary>
    /// Files without this property are skipped. A folder id of -1 resets the property to the
    /// no-folder placeholder, and a null id leaves the property unchanged.
    /// </summary>
    public override void OnAfterConnect(UploadPluginBase fileStructure, List<PluginWeb_File> models)
    {
        PluginWeb_File? model = null;
        PluginWeb_Property? prop = null;
        foreach (var item in models)
        {
            model = item;
            prop = FindProperty(model);
            if (prop == null)
                continue;
            var id = model.BoxData.FolderId;
            if ((long?)id == -1L)
            {
                prop.DropdownValue = NoFolderDropdown;
                continue;
            }
            if (id.HasValue)
                this.SetFolderProperty(fileStructure, model, prop, (long)id.Value);
        }
    }
    /// <summary>
    /// A null value clears the selection. A non-null value is converted to a string and matched
    /// against entry keys; for example, 42L matches the key "42". An unknown key returns false and
    /// changes nothing.
    /// </summary>
    protected override bool TrySetDropdownValue
    (
        UploadPluginBase fileStructure,
        PluginWeb_File? model,
        PluginWeb_Property? prop,
        object? value,
        ref string warnings
    )
    {
        if (prop == null)
        {
            warnings += CommandFactory.General_TryingToWritePropertyNotPresentedInCustomPluginDialog(model?.NativeCadName).Translate();
            return false;
        }
        BoxPropertyDropdownEntry? boxDropdownEntry = null;
        if (value != null)
        {
            string k = Convert.ToString(value);
            boxDropdownEntry = prop.DropdownValue.Entries.Find(x => x.Key == k);
            if (boxDropdownEntry == null)
            {
                return false;
            }
        }
        // The text is shown subtly when nothing is selected or the selected entry has an empty Id.
        prop.IsFontSubtle = boxDropdownEntry == null || string.IsNullOrEmpty(boxDropdownEntry.Id);
        // Replaces a shared placeholder with a copy before the selection is written, so other
        // properties still holding the placeholder are not affected.
        if (prop.DropdownValue == NoFolderDropdown || prop.DropdownValue == EmptyDropdown)
            prop.DropdownValue = new BoxPropertyDropdown { Entries = prop.DropdownValue.Entries, SelectedEntry = prop.DropdownValue.SelectedEntry, SelectedKey = prop.DropdownValue.SelectedKey };
        prop.DropdownValue.SelectedEntry = boxDropdownEntry;
        prop.TextValue = boxDropdownEntry?.DisplayValue ?? string.Empty;
        // Returns true even when WritePropertyValue refuses the folder. In that case the refusal
        // appears only in warnings and in the cleared selection.
        this.WritePropertyValue(fileStructure, model, prop, boxDropdownEntry, ref warnings);
        return true;
    }
    private void WritePropertyValue
    (
        UploadPluginBase fileStructure,
        PluginWeb_File? model,
        PluginWeb_Property prop,
        BoxPropertyDropdownEntry? entry,
        ref string warnings
    )
    {
        var boxDestinationFolder = fileStructure.GetSettingsStore().GetFileLinkStore();
        // A null entry, an empty Id or the placeholder id removes the file's existing link instead
        // of assigning one.
        if (!IsValidBoxFolder(entry))
        {
            boxDestinationFolder.ClearAssignment(model.NativeFileGuid);
            return;
        }
        // A folder linked to a different file is not taken over. Instead a warning is added and
        // the selection is dropped, while the other file's link stays in place.
        if (boxDestinationFolder.IsAssignedToOtherFile(model.NativeFileGuid, entry.Key))
        {
            Logger.LogDebug(StringPool.GetString(744371995) + entry.Key + StringPool.GetString(744372054) + model.NativeCadName + StringPool.GetString(744419730), null);
            warnings += CommandFactory.BoxFolderPluginConfiguration_BoxFolderMapIsAlreadyPartOfAnotherModel.Translate();
            prop.DropdownValue.SelectedEntry = null;
            return;
        }
        boxDestinationFolder.Assign(model.NativeFileGuid, entry.Key);
    }
    private static bool IsValidBoxFolder(BoxPropertyDropdownEntry? entry)
    {
        return !string.IsNullOrEmpty(entry?.Id) && entry.Id != StringPool.GetString(744371938);
    }
    public override string? GetRequiredValue(PluginWeb_File model)
    {
        // Yields the selected folder's display name, or null when the file, the property, its
        // dropdown or its selection is missing.
        var prop = model?.GetPropertyIfExists((LongId)(-985L));
        if (prop?.DropdownValue != null)
            return prop.DropdownValue.SelectedEntry?.DisplayValue;
        return null;
    }
    public override bool CanApplyToFiles(UploadPluginBase fileStructure, List<PluginWeb_File> models)
    {
        return true;
    }
    public override List<CustomPropertyId> SupportedConfigProperties()
    {
        return new List<CustomPropertyId>
        {
            CustomPropertyId.BoxFolderPropertyConfig
        };
    }
    protected override void OnPropertyConfigChanged
    (UploadPluginBase fileStructure, FilePluginBase configProperty, PluginWeb_File model, object? newValue)
    {
        // Model files are ignored, and the plugin reacts only to changes coming from a
        // CadModelFile config property.
        if (model.IsModel())
        {
            Logger.LogDebug(StringPool.GetString(744372108) + model.NativeCadName + StringPool.GetString(744372219), null);
            return;
        }
        if (configProperty is CadModelFile)
        {
            var p = FindProperty(model);
            // The update is skipped when the new value's text already equals the property's
            // current TextValue.
            if (p == null || newValue == null || p.TextValue == newValue.ToString())
            {
                Logger.LogDebug(StringPool.GetString(744372108) + model.NativeCadName + StringPool.GetString(744371222), null);
                return;
            }
            SetFolderProperty(fileStructure, model, p, Convert.ToInt64(newValue));
        }
    }
    internal void SetFolderProperty(UploadPluginBase fileStructure, PluginWeb_File model, PluginWeb_Property prop, long newValue)
    {
        // The link is cleared before the editability check, so a file that turns out not to be
        // editable ends up with no folder link.
        fileStructure.GetSettingsStore().GetFileLinkStore().ClearAssignment(model.NativeFileGuid);
        string? unEditableReason;
        if (!CheckEditable(fileStructure, model, out unEditableReason))
        {
            Logger.LogDebug(string.Format(StringPool.GetString(744371281), model.NativeCadName, newValue, unEditableReason), null);
            // A non-editable file shows a single placeholder entry whose label is the reason it
            // cannot be edited.
            prop.DropdownValue = CreateSingleDropdown(StringPool.GetString(744371938), unEditableReason);
            prop.IsEditable = false;
            prop.EditableReason = unEditableReason;
            return;
        }
        var entries = new List<Annotation>();
        fileStructure.GetSettingsStore().GetFileLinkStore().CollectFolders(entries);
        prop.DropdownValue = CreateDropdown(fileStructure, model, entries);
        // The property is editable only when at least one folder was collected. Otherwise
        // CreateDropdown returned the shared empty placeholder.
        prop.IsEditable = entries.Any();
        prop.EditableReason = unEditableReason;
        string warnings = string.Empty;
        // Warnings from this call are discarded.
        TrySetDropdownValue(fileStructure, model, prop, newValue, ref warnings);
    }

    /// <summary>
    /// Only files whose property is editable and has entries are scanned. Each entry's disabled
    /// flag and details are recomputed from current links, and a file is returned only if at least
    /// one entry actually changed.
    /// </summary>
    internal IEnumerable<PluginWeb_File> GetEditableFiles(UploadPluginBase fileStructure)
    {
        var boxDestinationFolder = fileStructure.GetSettingsStore().GetFileLinkStore();
        var models = fileStructure.GetSettingsStore().Files
        .Select(model => (model, prop: FindProperty(model)))
        .Where(t => t.prop?.IsEditable == true && t.prop.DropdownValue?.Entries != null)
        .ToList();
        var list = new List<PluginWeb_File>();
        foreach(var (model, prop) in models)
        {
            var isDirty = false;
            foreach(var entry in prop!.DropdownValue!.Entries!)
            {
                var isFolderAssignedToAnotherModel = boxDestinationFolder.IsAssignedToOtherFile(model.NativeFileGuid, entry.Key);
                var details = isFolderAssignedToAnotherModel ? CommandFactory.BoxFolderPluginConfiguration_BoxFolderMapIsAlreadyPartOfAnotherModel.Translate() : null;
                if(entry.IsDisabled != isFolderAssignedToAnotherModel ||
                   entry.Details != details)
                {
                    entry.IsDisabled = isFolderAssignedToAnotherModel;
                    entry.Details = details;
                    isDirty = true;
                }
            }
            if(isDirty)
                list.Add(model);
        }
        return list;
    }
    internal static BoxPropertyDropdown CreateSingleDropdown(string id, string label)
    {
        // The id serves as both Id and Key, and the entry is preselected, so the dropdown always
        // shows exactly that label.
        var entry = new BoxPropertyDropdownEntry()
        {
            Id = id,
            Key = id,
            DisplayValue = label,
        };
        var dropdown = new BoxPropertyDropdown()
        {
            Entries = new List<BoxPropertyDropdownEntry> { entry },
            SelectedEntry = entry,
            SelectedKey = entry.Key,
        };
        return dropdown;
    }
    internal BoxPropertyDropdown CreateDropdown(UploadPluginBase fileStructure, PluginWeb_File? model, List<Annotation> folderEntries)
    {
        // With no folders, the shared empty placeholder is returned. In that case model is not
        // used, so it may be null only on this path.
        if(!folderEntries.Any())
        {
            return EmptyDropdown;

        }
        return new BoxPropertyDropdown
        {
            Entries = folderEntries.Select(entry => {
                // The folder's selected project id, as text, becomes the entry key, and
                // IsAssignedToOtherFile and TrySetDropdownValue match against this same key. The
                // new dropdown has no selected entry.
                var key = entry.GetSelectedProjectId().ToString();
                var isFolderAssignedToAnotherModel = fileStructure.GetSettingsStore().GetFileLinkStore().IsAssignedToOtherFile(model!.NativeFileGuid, key);
                return new BoxPropertyDropdownEntry {
                    Id = key,
                    Key = key,
                    DisplayValue = entry.Name,
                    IsDisabled = isFolderAssignedToAnotherModel,
                    Details = isFolderAssignedToAnotherModel ? CommandFactory.BoxFolderPluginConfiguration_BoxFolderMapIsAlreadyPartOfAnotherModel.Translate() : null,
                };
            }).ToList(),
        };
    }

    public override IEnumerable<PluginWeb_File> GetDependentFiles(UploadPluginBase fileStructure, List<PluginWeb_File>? modelFiles)
    {
        // A null or empty list yields nothing. Otherwise the contents of modelFiles are not used,
        // and every editable file in the settings store is checked.
        return modelFiles == null || modelFiles.Count == 0 ? Enumerable.Empty<PluginWeb_File>() : GetEditableFiles(fileStructure);
    }
}
