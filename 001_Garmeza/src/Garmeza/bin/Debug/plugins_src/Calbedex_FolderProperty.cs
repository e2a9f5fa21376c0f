/*
 * Provides a hidden, editable list property that links drawing and view files to one folder chosen
 * from a dropdown, and records each link in the upload state's internal database. ProcessFiles and
 * NotifyDependent both go through SetFolderValue. SetFolderValue clears the file's registration,
 * runs CheckEditable, and builds the dropdown from records indexed out of the internal database.
 * It then calls ValidateFileProperty, which selects the entry and registers it through
 * SaveSelectedDropdownEntry. GetRelatedFiles later refreshes each dropdown entry's disabled state
 * against the same database. Two shared placeholder dropdowns are recognised by reference and
 * copied before they are changed.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using CustomPropertyId = Calbedex.Plugins.Core.Upload.Dialog.Properties.CustomPropertyId;


internal sealed class BoxFolderPropertyProvider : FilePropertyHandler
{
#region Plugin definition

    /// <summary>
    /// Serves as both Id and Key of placeholder entries, and IsValidBoxPropertyDropdownEntry
    /// rejects it, so choosing a placeholder unregisters the file instead of linking it.
    /// </summary>
    private const string NoneSelectedKey = "-1";

    /// <summary>
    /// One instance is shared by every property that has no selection, which is why
    /// ValidateFileProperty copies it before setting SelectedEntry.
    /// </summary>
    private static BoxPropertyDropdown EmptyDropdown = CreateSingleEntryDropdown(NoneSelectedKey, MessageCatalog.NoneSelected.GetText());

    /// <summary>
    /// BuildDropdown returns this shared instance when the index yields no folder records;
    /// ValidateFileProperty also copies it before changing it.
    /// </summary>
    private static BoxPropertyDropdown NoFoldersDropdown = CreateSingleEntryDropdown(NoneSelectedKey, MessageCatalog.NoFoldersAvailable.GetText());

    public override string GetDisplayName()
    {
        return MessageCatalog.FolderPropertyName.GetText();
    }

    public override LongId GetPropertyDefinitionId()
    {
        // The same fixed id identifies this property in GetEmptyPropertyObject and in the
        // GetFileValue lookup.
        return (LongId)(-985L);
    }

    public override List<ViewKind> GetAssetTypes()
    {
        return new List<ViewKind>
        {
            ViewKind.Drawing,
            ViewKind.View
        };
    }


    public override int GetPriority()
    {
        return 300;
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

    public override string GetDescription()
    {
        return MessageCatalog.FolderPropertyDescription.GetText();
    }

    public override bool IsVisible()
    {
        return false;
    }

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        return new PluginWeb_Property
        {
            PropertyName = GetDisplayName(),
            RequiredForAssetTypes = GetAssetTypes(),
            PropertyDefinitionMasterID = GetPropertyDefinitionId(),
            PropertyType = GetAssetKind(),
            DropdownValue = EmptyDropdown
        };
    }

    /// <summary>
    /// The checks run in order and the first failure supplies the reason. SetFolderValue shows that
    /// reason as the text of a single placeholder entry.
    /// </summary>
    public override bool CheckEditable(UploadPluginBase database, PluginWeb_File file, out string invalidReason)
    {
        if (!IsLinkedToBoxFolder(file))
        {
            invalidReason = GetDescription();
            return false;
        }

        if (HasBeenMigratedToNewTest(file))
        {
            invalidReason = MessageCatalog.PropertyOutdated.GetText();
            return false;
        }

        // This check passes only when the linked folder is found and reports HasWritePermission.
        if (!CanReadBoxFolder(database, file))
        {
            invalidReason = MessageCatalog.NoWritePermission.GetText();
            return false;
        }

        invalidReason = string.Empty;
        return true;
    }

    private static bool HasBeenMigratedToNewTest(PluginWeb_File file)
    {
        // Any non-empty LastUpload counts as migrated, and that alone blocks editing.
        return !string.IsNullOrEmpty(file.LastUpload);
    }

    private static bool IsLinkedToBoxFolder(PluginWeb_File fileInfo)
    {
        // Only the presence of an id matters here, so an id of -1 still passes this check.
        return fileInfo.BoxData.FolderId != null;
    }

    private static bool CanReadBoxFolder(UploadPluginBase activeDatabase, PluginWeb_File fileInfo)
    {
        if (!PluginProvider.IsAvailable())
        {
            return false;
        }
        LongId? folderId = fileInfo?.BoxData?.FolderId;
        if (folderId == null)
        {
            return false;
        }
        // Searches each top-level folder with FindFolderById and keeps the first match. A null
        // from GetFolders passes through the null-conditional calls, becomes null, and the method
        // returns false.
        PluginWeb_Folder linkedFolder = activeDatabase
            .GetUploadState2()
            .GetFolders()
            ?.Select((perf) => FolderPaths.FindFolderById(perf, folderId.Value))
            ?.FirstOrDefault((perf) => perf != null);
        if (linkedFolder == null)
        {
            return false;
        }

        return linkedFolder.HasWritePermission;
    }

    public override bool IsRequired(UploadPluginBase activeDatabase)
    {
        return false;
    }


    public override bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File fileInfo)
    {
        return false;
    }


    public override void ProcessFiles(UploadPluginBase activeDatabase, List<PluginWeb_File> files)
    {

        foreach (PluginWeb_File file in files)
        {
            
            var property = FindPropertyFor(file);
            if (property == null)
            {
                continue;
            }

            // An id of -1 resets the property to the shared empty dropdown and leaves the
            // registration untouched. A null id leaves the property unchanged, and any other id
            // rebuilds the dropdown and reselects it.
            if ((long?)file.BoxData.FolderId == -1)
            {
                property.DropdownValue = EmptyDropdown;
                continue;
            }

            if (file.BoxData.FolderId != null)
            {
                SetFolderValue(activeDatabase, file, property, (long)file.BoxData.FolderId.Value);
            }
        }
    }



    /// <summary>
    /// A null property appends a message and fails. A null value clears the selection and
    /// unregisters the file. A value that matches no entry key returns false and changes nothing.
    /// </summary>
    protected override bool ValidateFileProperty(UploadPluginBase activeDatabase, PluginWeb_File fileInfo, PluginWeb_Property propertyValue, object value, ref string error)
    {
        if (propertyValue == null)
        {
            error += MessageCatalog.FromStatus(fileInfo?.NativeCadName).GetText();
            return false;
        }

        BoxPropertyDropdownEntry entry = null;
        if (value != null)
        {
            // A long such as 42 becomes "42", which matches the string keys BuildDropdown makes
            // from folder versions.
            string userInput = Convert.ToString(value);

            entry = propertyValue.DropdownValue.Entries.Find((e) => e.Key == userInput);
            if (entry == null)
            {
                // Unable to find selected dropdown entry.
                return false;
            }
        }

        // The font is subtle whenever there is no selection or the selected entry has an empty Id.
        propertyValue.IsFontSubtle = entry == null || string.IsNullOrEmpty(entry.Id);
        // This copy keeps other properties that point at the shared placeholder from picking up
        // this selection. The copy still shares the same Entries list.
        if (propertyValue.DropdownValue == EmptyDropdown || propertyValue.DropdownValue == NoFoldersDropdown)
            propertyValue.DropdownValue = new BoxPropertyDropdown { Entries = propertyValue.DropdownValue.Entries, SelectedEntry = propertyValue.DropdownValue.SelectedEntry, SelectedKey = propertyValue.DropdownValue.SelectedKey };
        propertyValue.DropdownValue.SelectedEntry = entry;
        // TextValue holds the display name, or an empty string when cleared. NotifyDependent
        // compares user input against it.
        propertyValue.TextValue = entry?.DisplayValue ?? string.Empty;
        // Saving may append an error and clear SelectedEntry. The method still returns true, and
        // TextValue keeps the name set above.
        SaveSelectedDropdownEntry(activeDatabase, fileInfo, propertyValue, entry, ref error);

        return true;
    }

    /// <summary>
    /// A null entry, or one whose Id is empty or "-1", only unregisters the file. A key already
    /// registered for this file GUID is refused, logged, reported in error, and deselected. Any
    /// other key is registered.
    /// </summary>
    private void SaveSelectedDropdownEntry(UploadPluginBase activeDatabase, PluginWeb_File fileInfo, PluginWeb_Property propertyValue, BoxPropertyDropdownEntry entry, ref string error)
    {
        var internalDb = activeDatabase.GetUploadState2().GetInternalDb();

        if (!IsValidBoxPropertyDropdownEntry(entry))
        {
            internalDb.Unregister(fileInfo.NativeFileGuid);
            return;
        }

        bool isAlreadyLinked = internalDb.ContainsPath(fileInfo.NativeFileGuid, entry.Key);

        if (isAlreadyLinked)
        {
            string message = $"New Calbedex folder with GetNative ID \"{entry.Key}\" set on model {fileInfo.NativeCadName}.\nYour model will be updated when Tekla is restarted.";
            Logger.LogTrace(message, null);

            // Revert
            error += MessageCatalog.FolderAlreadyLinked.GetText();
            propertyValue.DropdownValue.SelectedEntry = null;
            return;
        }

        internalDb.Register(fileInfo.NativeFileGuid, entry.Key);
    }

    private static bool IsValidBoxPropertyDropdownEntry(BoxPropertyDropdownEntry entry)
    {
        return !string.IsNullOrEmpty(entry?.Id) && entry.Id != NoneSelectedKey;
    }

    /// <summary>
    /// Returns the selected entry's display name. It returns null when the file, the property, the
    /// dropdown or the selection is missing.
    /// </summary>
    public override string GetFileValue(PluginWeb_File fileInfo)
    {
        PluginWeb_Property property = fileInfo?.GetPropertyIfExists(GetPropertyDefinitionId());
        return property?.DropdownValue != null ? property.DropdownValue.SelectedEntry?.DisplayValue : null;
    }

    public override bool CanProcess(UploadPluginBase activeDatabase, List<PluginWeb_File> files)
    {
        return true;
    }

    public override List<CustomPropertyId> GetCustomPropertyIds()
    {
        return new List<CustomPropertyId>
        {
            CustomPropertyId.BoxFolderPropertyConfig
        };
    }

    protected override void NotifyDependent(UploadPluginBase activeDatabase, FilePropertyHandler uploadProperty, PluginWeb_File nativeFile, object userInput)
    {

        
        // Models are skipped before anything else, so a model never receives a folder from this
        // path.
        if (nativeFile.IsModel())
        {
            Logger.LogTrace($"The native file '{nativeFile.NativeCadName}' is a model and should not have a Calbedex folder", null);
            return;
        }

        if (uploadProperty is ModelProperty)
        { 
            PluginWeb_Property  calbedexFolder = FindPropertyFor(nativeFile);
            // Nothing changes if the property is missing, the input is null, or the current
            // display text already equals the input string.
            if (calbedexFolder == null || userInput == null || calbedexFolder.TextValue == userInput.ToString())
            {
                Logger.LogTrace($"The native file '{nativeFile.NativeCadName}' already has the selected Calbedex folder", null);
                return;
            }

            // The input must convert to a 64-bit number, because it is then handled as a folder
            // id.
            SetFolderValue(activeDatabase, nativeFile, calbedexFolder, Convert.ToInt64(userInput));
        }
    }
    internal void SetFolderValue(UploadPluginBase activeDatabase, PluginWeb_File nativeFile, PluginWeb_Property calbedexFolderProperty, long selectedCalbedexFolderId)
    {
        // The old registration is cleared first. If the edit check below fails, the file therefore
        // stays unregistered.
        activeDatabase.GetUploadState2().GetInternalDb().Unregister(nativeFile.NativeFileGuid);
        string editableReason;
        if ( !CheckEditable(activeDatabase, nativeFile, out editableReason ))
        {
            Logger.LogTrace(string.Format("Unable to get dropdown for {0} with folder ID '{1}'. {2}", nativeFile.NativeCadName, selectedCalbedexFolderId, editableReason), null);
            // When editing is refused, the dropdown becomes a single selected placeholder that
            // shows the reason, and the property is locked.
            calbedexFolderProperty.DropdownValue = CreateSingleEntryDropdown(NoneSelectedKey, editableReason);
            calbedexFolderProperty.IsEditable = false;
            calbedexFolderProperty.EditableReason = editableReason;
            return;
        }


        List<ProjectRecord> linkedFolders = new List<ProjectRecord>();
        // Index fills the list from the internal database. Each record becomes one dropdown entry.
        activeDatabase.GetUploadState2().GetInternalDb().Index(linkedFolders);
        calbedexFolderProperty.DropdownValue = BuildDropdown(activeDatabase, nativeFile, linkedFolders);

        // The property is editable only when at least one folder record exists. On this path
        // EditableReason is the empty string that CheckEditable set.
        calbedexFolderProperty.IsEditable = linkedFolders.Any();
        calbedexFolderProperty.EditableReason = editableReason;
        string error = string.Empty;
        // The id is matched as a string against entry keys. If no entry matches, validation
        // returns false, nothing is selected, and the local error is discarded.
        ValidateFileProperty(activeDatabase, nativeFile, calbedexFolderProperty, selectedCalbedexFolderId, ref error);
    }


    /// <summary>
    /// Re-checks every entry of each editable property against the internal database and updates
    /// IsDisabled and Details in place. Only files where at least one entry actually changed are
    /// returned.
    /// </summary>
    internal IEnumerable<PluginWeb_File> GetEditableFiles(UploadPluginBase activeDatabase)
    {

        List<PluginWeb_File> changedFiles = new List<PluginWeb_File>();
        var internalDb = activeDatabase.GetUploadState2().GetInternalDb();
        var calbedexFiles = activeDatabase.GetUploadState2().filesMirror
                                .Select(fileInfo => (fileInfo, Property: FindPropertyFor(fileInfo)))
                                .Where(tuple => tuple.Property?.IsEditable == true && tuple.Property?.DropdownValue?.Entries != null).ToList();

        foreach ((PluginWeb_File file, PluginWeb_Property property) in calbedexFiles)
        {
            bool isChanged = false;

            foreach (BoxPropertyDropdownEntry item in property.DropdownValue.Entries)
            {
                bool isLockedBySomeoneElse = internalDb.ContainsPath(file.NativeFileGuid, item.Key);
                string lockDetails = isLockedBySomeoneElse ? MessageCatalog.FolderAlreadyLinked.GetText() : null;

                // Files are reported only when a flag or a detail text really differs, so
                // unchanged dropdowns are not sent back.
                if (item.IsDisabled != isLockedBySomeoneElse || item.Details != lockDetails)
                {
                    item.IsDisabled = isLockedBySomeoneElse;
                    item.Details = lockDetails;

                    isChanged = true;
                }
            }
            if (isChanged)
            {
                changedFiles.Add(file);
            }
        }
        return changedFiles;
    }


    /// <summary>
    /// The single entry uses the key as both Id and Key and is already selected, so it reads as a
    /// chosen value.
    /// </summary>
    internal static BoxPropertyDropdown CreateSingleEntryDropdown(string key, string DisplayValue)
    {
        var singleEmptyEntry = new BoxPropertyDropdownEntry
        {
            Id = key,
            Key = key,
            DisplayValue = DisplayValue
        };

        return new BoxPropertyDropdown
        {
            Entries = new List<BoxPropertyDropdownEntry> { singleEmptyEntry },
            SelectedEntry = singleEmptyEntry,
            SelectedKey = singleEmptyEntry.Key
        };
    }

    /// <summary>
    /// An empty list gives the shared no-folders placeholder. Otherwise the new dropdown has
    /// entries but no selection until ValidateFileProperty sets one.
    /// </summary>
    internal BoxPropertyDropdown BuildDropdown(UploadPluginBase activeDatabase, PluginWeb_File file, List<ProjectRecord> folders)
    {
        if (!folders.Any())
        {
            return NoFoldersDropdown;
        }

        return new BoxPropertyDropdown
        {
            Entries = folders
                        .Select(FolderToDropdownEntry)
                        .ToList()
        };

        BoxPropertyDropdownEntry FolderToDropdownEntry(ProjectRecord folder)
        {
            // For a missing version, the nullable's ToString gives an empty string. Such an entry
            // fails IsValidBoxPropertyDropdownEntry and makes the font subtle.
            LongId? id = folder.GetVersion();
            string idStr = id.ToString();
            var isLockedBySomeoneElse = activeDatabase.GetUploadState2().GetInternalDb().ContainsPath(file.NativeFileGuid, idStr);
            return new BoxPropertyDropdownEntry
            {
                Id = idStr,
                Key = idStr,
                DisplayValue = folder.Name,
                IsDisabled = isLockedBySomeoneElse,
                Details = isLockedBySomeoneElse ? MessageCatalog.FolderAlreadyLinked.GetText() : null
            };
        }
    }

    /// <summary>
    /// A null or empty list returns nothing. Otherwise the list's contents are not used, and all
    /// mirrored files are scanned through GetEditableFiles.
    /// </summary>
    public override IEnumerable<PluginWeb_File> GetRelatedFiles(UploadPluginBase activeDatabase, List<PluginWeb_File> files)
    {
        if (files == null || files.Count == 0)
        {
            return Enumerable.Empty<PluginWeb_File>();
        }

        return GetEditableFiles(activeDatabase);
    }
    #endregion


}
