/*
 * Exposes a per-file upload folder as a web property of type Color, gated by a feature flag.
 * PopulateValues shows each file's BoxData path and locks the property, except that with the flag
 * on a file whose folder id is -1 stays editable. SetValue treats an edited value as a folder id,
 * resolves its path from the context's BoxFolders and writes both back to the file and the
 * property. CanSave sends every selected file's name, folder id and GUID to ValidateFiles and
 * turns the returned errors and warnings into messages on the context.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Tekla.Structures.Model;
using RPC = Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Defines the model name web property. 
/// </summary>
internal sealed class ColorProperty : PluginPropertyBase
{
    /// <summary>
    /// Icon attached to every info and error message that CanSave adds; read once from resources
    /// when the property is built.
    /// </summary>
    private readonly string _iconLocation;

    public ColorProperty()
    {
        _iconLocation = Resources.GetString(2140981136);
    }

    #region Overrides - Properties

    public override string PropertyName => FormatHelper.Format("Model name");

    public override EntityId PropertyDefinitionMasterId => (EntityId)(-996L);

    public override List<AssetFileType> RequiredForAssetTypes => new List<AssetFileType>() { AssetFileType.Model, AssetFileType.IFC, AssetFileType.Drawing, AssetFileType.View };

    public override int Width => 350;

    public override int Position => 3;

    public override bool IsEnabled => true;

    public override RPC.PropertyTypeEnum PropertyType => RPC.PropertyTypeEnum.Color;

    public override string DisplayName => FormatHelper.Format(Resources.GetString(2140981152));

    #endregion

    #region Overrides - Methods

    public override PluginWeb_Property CreateProperty()
    {
        var newProperty = new PluginWeb_Property();
        newProperty.PropertyName = this.PropertyName;
        newProperty.PropertyDefinitionMasterID = this.PropertyDefinitionMasterId;
        newProperty.PropertyType = this.PropertyType;
        newProperty.TextValue = null;
        newProperty.RequiredForAssetTypes = this.RequiredForAssetTypes.GetAssetTypes();
        newProperty.DropdownValue = null;
        return newProperty;
    }

    public override void PopulateValues(UploadContext plugin, List<PluginWeb_File> selectedFiles)
    {
        foreach (var file in selectedFiles)
        {
            var property = FindProperty(file);
            if (property == null)
                continue;

            if (FeatureFlags.EnableCreateLocationId())
            {
                // Example: with the flag on and FolderId -1 the cell becomes editable and its text
                // is left as it is; any other id, or the flag off, locks the cell to the file's
                // current path.
                if ((long?)file.BoxData.FolderId == -1)
                {
                    property.IsEditable = true;
                    continue;
                }
            }

            property.IsEditable = false;
            property.TextValue = file.BoxData.Path;
        }
    }

    public override bool TryGetText(UploadContext plugin, PluginWeb_File file, out string errorString)
    {
        errorString = string.Empty;

        // With the flag off editing is refused with a resource message; a missing property returns
        // false with an empty error string; otherwise the answer is whether PopulateValues left
        // the property editable.
        if (FeatureFlags.EnableCreateLocationId() == false)
        {
            errorString += Resources.GetString(2140980255);
            return false;
        }

        var property = FindProperty(file);
        if (property == null)
            return false;

        return property.IsEditable;
    }

    public override bool RequiresFolder(List<PluginWeb_Folder> folders, PluginWeb_File file) => true;

    public override bool IsApplicable(UploadContext plugin) => FeatureFlags.EnableCreateLocationId();

    protected override bool SetValue(UploadContext plugin, PluginWeb_File file, PluginWeb_Property property, object propertyValue, ref string errorString)
    {
        if (property != null)
        {
            // A locked property keeps its folder; the call still returns true but hands back a
            // message naming the file.
            if (property.IsEditable == false)
            {
                errorString = $"{Resources.GetString(2140980435)}{file.NativeCadName}";
                return true;
            }

            EntityId locationId;
            // The value is converted to text and parsed as an EntityId; a value that does not
            // parse is rejected with its text in the message.
            if (EntityId.TryParse(Convert.ToString(propertyValue), out locationId) == false)
            {
                errorString = $"{Resources.GetString(2140980463)}{Convert.ToString(propertyValue)}";
                return false;
            }

            // An id that parses but resolves to no path is rejected with the id in the message.
            var folderPath = FolderFinder.GetFolderPath(locationId, plugin.ExportTransferModelRPC.BoxFolders);
            if (String.IsNullOrEmpty(folderPath))
            {
                errorString = string.Format(Resources.GetString(2140980384), locationId);
                return false;
            }

            // File and property change only after both checks pass, so a rejected value leaves the
            // previous folder and path in place.
            file.BoxData.FolderId = locationId;
            file.BoxData.Path = folderPath;
            property.TextValue = folderPath;
            return true;
        }

        errorString = $"{Resources.GetString(2140933067)}{file.NativeCadName}{". Please reopen the Tekla plugin."}";
        return false;
    }

    public override string GetPropertyTextValue(PluginWeb_File file)
    {
        var property = FindProperty(file);
        if (property != null)
            return property.TextValue;
        return string.Empty;
    }

    public override bool CanSave(UploadContext plugin, List<PluginWeb_File> selectedFiles)
    {
        // A file without a folder id is sent as -1, the same value that keeps the property
        // editable in PopulateValues.
        var validateFileNameDatas = selectedFiles.Select(f => new RPC.ValidateFileNameData()
        {
            FileName = f.FileName,
            FolderID = (long?)f.BoxData.FolderId ?? -1,
            GUID = f.NativeFileGuid,
        }).ToList();

        foreach (var data in validateFileNameDatas)
        {
            // Every file gets an empty info and error message before validation, including files
            // the server reports nothing about.
            plugin.AddInfoMessage(data.GUID, string.Empty, _iconLocation);
            plugin.AddErrorMessage(data.GUID, string.Empty, _iconLocation);
        }

        var validationResult = plugin.ValidateFiles(validateFileNameDatas);
        // Without a validation result saving is blocked.
        if (validationResult == null)
            return false;

        // Get all errors
        if (validationResult.fileGUIDToError != null && validationResult.fileGUIDToError.Any())
        {
            foreach (var file in validationResult.fileGUIDToError)
                plugin.AddErrorMessage(file.Key, file.Value, _iconLocation);
        }

        // Get all errors
        if (validationResult.fileGUIDServerError != null && validationResult.fileGUIDServerError.Any())
        {
            foreach (var file in validationResult.fileGUIDServerError)
                plugin.AddErrorMessage(file.Key, file.Value, _iconLocation);
        }

        // Get all warnings
        if (validationResult.fileGUIDToWarnings != null && validationResult.fileGUIDToWarnings.Any())
        {
            // Warnings are added as info messages, not errors.
            foreach (var file in validationResult.fileGUIDToWarnings)
                plugin.AddInfoMessage(file.Key, file.Value, _iconLocation);
        }

        // Once a result exists saving is allowed even if errors were added; problems reach the
        // user only as messages.
        return true;
    }

    #endregion
}
