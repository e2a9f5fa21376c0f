/*
 * Three property handlers, each defining one editable column in an upload list: the title, the
 * folder path and the file name. Each handler reports fixed metadata and builds an empty
 * PluginWeb_Property. ApplyProperties then fills the property found on each file by getProperty.
 * Edits arrive through SetPropertyValue, which updates the file and its shown property together.
 * Where a title or file name differs from the default name, the sanitized default is kept in
 * AdditionalText. The folder handler also validates names through the session and records errors
 * and warnings against its typeHash.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Title column. User edits change file.Title and the shown text, except on models, which
/// SetPropertyValue accepts without changing anything.
/// </summary>
internal sealed class TitlePropertyHandler : PropertyDefinitionBase
{

    public override string PropertyName()
    {
        return StringResolver.Resolve(StringTable.Get(-587860953));
    }

    public override EntityId PropertyDefinitionId()
    {
        return (EntityId)(-987L);
    }

    public override List<AssetType> AssetTypes()
    {
        // CreatePropertyDefinition turns this list into RequiredForAssetTypes, so the order of
        // entries does not matter here.
        return new List<AssetType> { AssetType.Drawing, AssetType.View, AssetType.Model, AssetType.IFC };
    }

    public override int ColumnWidth()
    {
        return 225;
    }

    public override int SortIndex()
    {
        return 1;
    }

    public override bool IsVisible()
    {
        return true;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public override string Description()
    {
        return StringResolver.Resolve(StringTable.Get(-587867339));
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        // Starts with no text or dropdown value; ApplyProperties or SetPropertyValue fills
        // TextValue later.
        return new PluginWeb_Property
        {
            PropertyName = PropertyName(),
            RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(AssetTypes()),
            PropertyDefinitionMasterID = PropertyDefinitionId(),
            PropertyType = PropertyType(),
            TextValue = null,
            DropdownValue = null
        };
    }

    public override bool IsEnabled(UploadContext session)
    {
        return true;
    }

    /// <summary>
    /// Returns false with an empty reason for every file.
    /// </summary>
    public override bool TryGetEditError(UploadContext session, PluginWeb_File file, out string reason)
    {
        reason = string.Empty;
        return false;
    }

    public override bool CanMoveFile(List<PluginWeb_Folder> serverFolders, PluginWeb_File file)
    {
        return false;
    }

    public override void ApplyProperties(UploadContext session, List<PluginWeb_File> File)
    {
        // Builds key/value pairs for this definition id, keyed by file GUID, once for the whole
        // batch; each file then searches the list.
        List<KeyValueStringString> modifiedTimeList = FileKeyValueBuilder.Build(session, PropertyDefinitionId(), File);

        foreach (var file in File)
        {
            var property = getProperty(file);
            if (property == null) continue;

            try
            {
                // Find returns null when no pair matches, which is why the checks below use ?.
                // before reading Key and Value.
                var value = modifiedTimeList.Find(pair => pair.Key == file.NativeFileGuid);

                // A stored value replaces the title only on drawings. Example: a drawing with pair
                // (guid, "Ground Floor") gets Title and TextValue "Ground Floor"; a view with the
                // same pair keeps its own Title.
                if (!string.IsNullOrEmpty(value?.Key) && !string.IsNullOrEmpty(value?.Value) && (file.IsDrawing()))
                {
                    property.TextValue = value.Value;
                    file.Title = value.Value;
                }
                else
                {
                    property.TextValue = file.Title;
                }
                // Computed from file.Title after either branch, so it compares the final title
                // against the default name.
                property.AdditionalText = getAdditionalText(file.Title, file.NativeCadName, file.ExistingBimTitle);

            }
            catch (Exception e)
            {
                // The error is logged and the loop moves on. Fields already set for this file keep
                // their values.
                Logger.Error(StringTable.Get(-587867292), e);
            }
        }
    }

    /// <summary>
    /// Picks the reference name (existingBimTitle when the flag is on, otherwise nativeCadName) and
    /// compares it with the new title after both are sanitized. If they differ, it returns the
    /// sanitized reference; if they match, it returns an empty string.
    /// </summary>
    private static string getAdditionalText(string newTitle, string nativeCadName, string existingBimTitle)
    {
        var currentProperty = FeatureFlags.UseNativeCadNameForDefaultBimTitle() ? existingBimTitle : nativeCadName;
        if (NameSanitizer.Sanitize(newTitle)
            != NameSanitizer.Sanitize(currentProperty))
        {
            return NameSanitizer.Sanitize(currentProperty);
        }
        else return ""; //if identical leave blank
    }

    protected override bool SetPropertyValue(UploadContext session,
        PluginWeb_File file,
        PluginWeb_Property property,
        object value,
        ref string message)
    {
        // Models return success before the property is even looked up, so their title never
        // changes here.
        if (file.IsModel()) return true;

        var newTitle = Convert.ToString(value);
        var modifiedDateProperty = getProperty(file);

        // Returns false when the file carries no property of this definition.
        if (modifiedDateProperty == null) return false;

        // When the user clear the field value go back to the default value
        if (string.IsNullOrEmpty(newTitle))
        {
            ResetTitle(file, modifiedDateProperty);
            return true;
        }

        // The raw edited value is stored without sanitizing. Only AdditionalText below goes
        // through NameSanitizer.
        file.Title = newTitle;
        modifiedDateProperty.TextValue = newTitle;
        modifiedDateProperty.AdditionalText = getAdditionalText(newTitle, file.NativeCadName, file.ExistingBimTitle);
        
        return true;
    }

    public override void ResetTitle(PluginWeb_File file, PluginWeb_Property constructedProperty)
    {
        if (constructedProperty == null) return;

        //empty case is used when user clears the field
        string title;
        // The default comes from nativeCadName when the flag is on or no existing BIM title
        // exists. Otherwise it comes from existingBimTitle. In both cases the extension is
        // stripped and the result sanitized.
        if (FeatureFlags.UseNativeCadNameForDefaultBimTitle() || string.IsNullOrEmpty(file.ExistingBimTitle))
        {
            title = NameSanitizer.Sanitize(NameSanitizer.StripExtension(file.NativeCadName));
        }
        else
        {
            title = NameSanitizer.Sanitize(NameSanitizer.StripExtension(file.ExistingBimTitle));
        }

        // Update BimTitle
        file.Title = title;

        constructedProperty.TextValue = title;

        // The reset title is compared the same way as an edited one, so AdditionalText is empty
        // whenever the default matches the reference name.
        constructedProperty.AdditionalText = getAdditionalText(title, file.NativeCadName, file.ExistingBimTitle);
    }

    public override string GetValue(PluginWeb_File file)
    {
        var property = getProperty(file);
        if (property != null)
        {
            return property.TextValue;
        }

        // Logs the file GUID and returns null when the file has no property of this definition.
        Logger.Warn(string.Concat(StringTable.Get(-587866645), file.NativeFileGuid, StringTable.Get(-587867243)), null);
        return null;
    }

    public override bool ValidateFiles(UploadContext session, List<PluginWeb_File> files)
    {
        return true;
    }
}

/// <summary>
/// Folder column. It is enabled and editable only while the FlexibleFolders flag is on, and a
/// file's folder is changed by giving a folder id.
/// </summary>
internal sealed class FolderPathPropertyHandler : PropertyDefinitionBase
{
    public FolderPathPropertyHandler()
    {
        // ValidateFiles passes typeHash to every SetError and SetWarning call.
        typeHash = StringTable.Get(-587869496);
    }

    public override string PropertyName()
    {
        return StringResolver.Resolve(StringTable.Get(-587869459));
    }

    public override EntityId PropertyDefinitionId()
    {
        return (EntityId)(-996L);
    }

    public override List<AssetType> AssetTypes()
    {
        return new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View};
    }

    public override int ColumnWidth()
    {
        return 350;
    }

    public override int SortIndex()
    {
        return 3;
    }

    public override bool IsVisible()
    {
        return true;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Color;
    }

    public override string Description()
    {
        return StringResolver.Resolve(StringTable.Get(-587869448));
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        return new PluginWeb_Property
        {
            PropertyName = PropertyName(),
            PropertyDefinitionMasterID = PropertyDefinitionId(),
            PropertyType = PropertyType(),
            TextValue = null,
            RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(AssetTypes()),
            DropdownValue = null
        };
    }

    public override void ApplyProperties(UploadContext session, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            var property = getProperty(file);
            if (property == null) continue;

            // A file whose FolderId is -1 stays editable and is skipped before its Path is copied.
            // A null FolderId does not equal -1 after the cast to long?, so it falls through to
            // the read-only branch.
            if (FeatureFlags.FlexibleFolders())
            {
                if ((long?)file.BoxData.FolderId == -1L)
                {
                    property.IsEditable = true;
                    continue;
                }
            }
            // Every other file is read-only and shows BoxData.Path.
            property.IsEditable = false;
            property.TextValue = file.BoxData.Path;
        }
    }

    public override bool TryGetEditError(UploadContext session, PluginWeb_File file, out string reason)
    {
        reason = string.Empty;
        // With the flag off, it returns false and puts a reason in the message.
        if (!FeatureFlags.FlexibleFolders())
        {
            reason += StringTable.Get(-587869881);
            return false;
        }

        var property = getProperty(file);
        if (property == null) return false;
        // With the flag on, the result is the IsEditable value set in ApplyProperties. It is false
        // when there is no property.
        return property.IsEditable;
    }

    public override bool CanMoveFile(List<PluginWeb_Folder> serverFolders, PluginWeb_File file)
    {
        return true;
    }

    public override bool IsEnabled(UploadContext session)
    {
        return FeatureFlags.FlexibleFolders();
    }

    protected override bool SetPropertyValue(UploadContext session, 
        PluginWeb_File file, 
        PluginWeb_Property propertySettings, 
        object value, 
        ref string message)
    {
        if (propertySettings != null)
        {
            // A non-editable property sets a message and returns true without touching the file.
            if (!propertySettings.IsEditable)
            {
                message = StringTable.Get(-587869813) + file.NativeCadName;
                return true;
            }

            // The value is turned into a string and must parse as an EntityId; otherwise the
            // message quotes the raw value.
            if (!EntityId.TryParse(Convert.ToString(value), out var newFolderId))
            {
                message = StringTable.Get(-587869769) + Convert.ToString(value);

                return false;
            }

            // Resolves the folder's relative path within the project from the session options. An
            // empty or null result means no path was found, and the call returns false with the id
            // in the message.
            var folderRelativePath = FolderLocator.GetRelativePath(newFolderId, session.GetOptions().GetProjectId());

            if (string.IsNullOrEmpty(folderRelativePath))
            {
                message = string.Format(StringTable.Get(-587869704), newFolderId);
                return false;
            }
            //Assign both the BoxData and the shown property
            file.BoxData.FolderId = newFolderId;
            // FolderId and Path are written together so that BoxData stays consistent with the
            // TextValue shown.
            file.BoxData.Path = folderRelativePath;
            propertySettings.TextValue = folderRelativePath;

            return true;
        }

        // Reached only when no property was passed in.
        message = StringTable.Get(-587915629) + file.NativeCadName + StringTable.Get(-587870153);
        return false;
    }

    public override string GetValue(PluginWeb_File file)
    {
        var property = getProperty(file);
        // Returns an empty string rather than null when the property is missing, unlike the other
        // two handlers.
        return property != null ? property.TextValue : string.Empty;
    }

    public override bool ValidateFiles(UploadContext session, List<PluginWeb_File> files)
    {
        // Select is lazy, so data is enumerated twice, once in the loop and once by ToList. Each
        // pass builds new objects. A null FolderId is sent as -1.
        var data = files.Select(uploadFile => new ValidateFileNameData
        {
            FileName = uploadFile.FileName,
            FolderID = (long)(uploadFile.BoxData.FolderId ?? (EntityId)(-1L)),
            GUID = uploadFile.NativeFileGuid
        });

        foreach (var file in data)
        {
            //clear validationErrors and warnings for this file
            session.SetWarning(file.GUID, string.Empty, typeHash);
            session.SetError(file.GUID, string.Empty, typeHash);
        }
        
        // If the call returns null, the method returns false, and the messages cleared above stay
        // empty.
        var result = session.ValidateFileNames(data.ToList());

        if (result == null) return false;

        // Both error maps go to SetError and the warning map goes to SetWarning. Each map is
        // skipped when it is null or empty.
        if (result.fileGUIDToError != null && result.fileGUIDToError.Any())
        {
            foreach (var item in result.fileGUIDToError)
                session.SetError(item.Key, item.Value, typeHash);
        }
        if (result.fileGUIDServerError != null && result.fileGUIDServerError.Any())
        {
            foreach (var item in result.fileGUIDServerError)
                session.SetError(item.Key, item.Value, typeHash);
        }
        if (result.fileGUIDToWarnings != null && result.fileGUIDToWarnings.Any())
        {
            foreach (var item in result.fileGUIDToWarnings)
                session.SetWarning(item.Key, item.Value, typeHash);
        }
        // Returns true even when errors were recorded; the per-file outcome lives in the session's
        // errors and warnings.
        return true;
    }
}

/// <summary>
/// File-name column. The property shows the name without an extension, while file.FileName gets the
/// extension added by appendExtension.
/// </summary>
internal sealed class FileNamePropertyHandler : PropertyDefinitionBase
{
    public override string PropertyName()
    {
        return StringResolver.Resolve(StringTable.Get(-587860970));
    }

    public override EntityId PropertyDefinitionId()
    {
        return (EntityId)(-991L);
    }

    public override List<AssetType> AssetTypes()
    {
        return new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
    }

    public override int ColumnWidth()
    {
        return 225;
    }

    public override int SortIndex()
    {
        return 1;
    }

    public override bool IsVisible()
    {
        return true;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public override string Description()
    {
        // The description is formatted with the current CAD program's name.
        return StringResolver.Resolve(StringTable.Get(-587866745), new object[] { CadProgramProvider.GetCurrent().ToString() });
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        return new PluginWeb_Property
        {
            PropertyName = PropertyName(),
            RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(AssetTypes()),
            PropertyDefinitionMasterID = PropertyDefinitionId(),
            PropertyType = PropertyType(),
            TextValue = null,
            DropdownValue = null
        };
    }

    public override bool IsEnabled(UploadContext session)
    {
        return true;
    }

    public override bool TryGetEditError(UploadContext session, PluginWeb_File file, out string reason)
    {
        reason = string.Empty;
        return false;
    }

    public override bool CanMoveFile(List<PluginWeb_Folder> serverFolders, PluginWeb_File file)
    {
        return false;
    }

    public override void ApplyProperties(UploadContext session, List<PluginWeb_File> File)
    {
        // Same GUID-keyed lookup as the title column, but a stored name applies to every asset
        // type.
        List<KeyValueStringString> fileNameList = FileKeyValueBuilder.Build(session, PropertyDefinitionId(), File);

        foreach (var file in File)
        {
            var property = getProperty(file);
            if (property == null) continue;

            try
            {
                var value = fileNameList.Find(pair => pair.Key == file.NativeFileGuid);

                if (!string.IsNullOrEmpty(value?.Key) && !string.IsNullOrEmpty(value?.Value))
                {
                    property.TextValue = value.Value;
                    // Example: a drawing with stored value "Plan" shows "Plan" while its FileName
                    // becomes "Plan" plus the fixed suffix.
                    file.FileName = appendExtension(value.Value, file);
                }
                else
                {
                    property.TextValue = file.FileName;
                }
            }
            catch (Exception e)
            {
                // Only a warning is logged; AdditionalText below is still set because it sits
                // outside the try.
                Logger.Warn(StringTable.Get(-587866703) + file.FileName, e);
            }
            // Compares file.FileName, which may already include an extension, against a reference
            // name with its extension stripped.
            property.AdditionalText = getAdditionalText(file.FileName, file.NativeCadName, file.ExistingBimTitle);
        }
    }

    private static string getAdditionalText(string newName, string nativeCadName, string existingBimTitle)
    {
        // The reference name has its extension stripped before the comparison and before it is
        // returned.
        var currentName = NameSanitizer.StripExtension(FeatureFlags.UseNativeCadNameForDefaultBimTitle() ? existingBimTitle : nativeCadName);
        if (NameSanitizer.Sanitize(newName) != NameSanitizer.Sanitize(currentName))
        {
            return NameSanitizer.Sanitize(currentName);
        }
        return string.Empty;
    }

    protected override bool SetPropertyValue(UploadContext session,
        PluginWeb_File file,
        PluginWeb_Property property,
        object value,
        ref string message)
    {
        var newName = Convert.ToString(value);
        var fileNameProperty = getProperty(file);

        if (fileNameProperty == null) return false;

        // When the user clear the field value go back to the default value
        if (string.IsNullOrEmpty(newName))
        {
            // Clearing the field restores the native CAD name without its extension.
            // AdditionalText is emptied because the name is then the default.
            var defaultName = NameSanitizer.StripExtension(file.NativeCadName);
            file.FileName = appendExtension(defaultName, file);
            fileNameProperty.TextValue = defaultName;
            fileNameProperty.AdditionalText = string.Empty;
            return true;
        }

        // The edited name is shown as typed, while FileName gets the extension.
        file.FileName = appendExtension(newName, file);
        fileNameProperty.TextValue = newName;
        fileNameProperty.AdditionalText = getAdditionalText(newName, file.NativeCadName, file.ExistingBimTitle);

        return true;
    }

    /// <summary>
    /// For models, the name is sanitized and the extension of the native CAD file is added. Other
    /// assets get a fixed suffix from the string table without sanitizing. The extension is not
    /// added again if the name already ends with it. Example: native "a.dat" with name "Level 1"
    /// gives "Level 1.dat".
    /// </summary>
    private static string appendExtension(string name, PluginWeb_File file)
    {
        if (file.IsModel())
        {
            string extension = Path.GetExtension(file.NativeCadName);
            name = NameSanitizer.Sanitize(name);
            // If the native name has no extension, GetExtension returns an empty string.
            // EndsWith("") is true, so nothing is added.
            if (name != null && !name.EndsWith(extension))
            {
                name += extension;
            }
            return name;
        }

        if (name != null && !name.EndsWith(StringTable.Get(-587915541)))
        {
            name += StringTable.Get(-587915541);
        }
        return name;
    }

    /// <summary>
    /// Resets only the property's text and AdditionalText. file.FileName is not changed here.
    /// </summary>
    public override void ResetTitle(PluginWeb_File file, PluginWeb_Property constructedProperty)
    {
        if (constructedProperty == null) return;

        constructedProperty.TextValue = NameSanitizer.StripExtension(file.NativeCadName);

        constructedProperty.AdditionalText = string.Empty;
    }

    public override string GetValue(PluginWeb_File file)
    {
        var property = getProperty(file);
        if (property != null)
        {
            return property.TextValue;
        }

        // Logs the file GUID and returns null when the file has no property of this definition.
        Logger.Warn(string.Concat(StringTable.Get(-587866645), file.NativeFileGuid, StringTable.Get(-587866630)), null);
        return null;
    }

    public override bool ValidateFiles(UploadContext session, List<PluginWeb_File> files)
    {
        return true;
    }
}
