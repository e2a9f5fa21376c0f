/*
 * Fills a date property on files from the upload's LastUpload text. FillFileProperties parses that
 * text and writes both a DateTime value and its string form, skipping files that Skip excludes.
 * Because TryGetFileValue returns false, TryAssignValue sets its failure message and returns
 * false. OnUploadCandidate rejects every file.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class DateFileProperty : PluginPropertyBase
{
    public override string PropertyName => FormatHelper.Translate("Tekla2019_Saved_By");

    public override EntityId PropertyDefinitionId => (EntityId)(-989);

    public override List<AssetFileType> AssetTypes =>
    [
        AssetFileType.Model,
        AssetFileType.IFC,
        AssetFileType.Drawing,
        AssetFileType.View
    ];

    public override int SortOrder => 175;

    public override int DecimalPlaces => 4;

    public override bool IsSearchable => true;

    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Date;

    public override PluginWeb_Property CreateProperty()
    {
        return new PluginWeb_Property
        {
            PropertyName = PropertyName,
            RequiredForAssetTypes = AssetTypeConverter.ToApiAssetTypes(AssetTypes),
            PropertyDefinitionMasterID = PropertyDefinitionId,
            PropertyType = PropertyType,
            TextValue = null,
            DropdownValue = null
        };
    }

    public override bool CanUploadFile(UploadContext context)
    {
        return true;
    }

    public override bool TryGetFileValue(UploadContext context, PluginWeb_File file, out string logMessage)
    {
        logMessage = string.Empty;
        return false;
    }

    public override bool OnUploadCandidate(List<PluginWeb_Folder> folderStructure, PluginWeb_File file)
    {
        return false;
    }

    public override void FillFileProperties(UploadContext context, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            var plugDateTimeprop = (GetPluginPropertyIfExists(file));
            // Files without this property, and files excluded by Skip, keep whatever value they
            // already had.
            if (plugDateTimeprop == null || Skip(file))
                continue;

            try
            {
                // DateTime.TryParse uses the current culture. Text it cannot parse, or an empty
                // value, leaves the property unchanged without logging.
                if (DateTime.TryParse(file.LastUpload, out DateTime lastUploadTime))
                {
                    plugDateTimeprop.DateTimeValue = lastUploadTime;
                    plugDateTimeprop.TextValue = lastUploadTime.ToString();
                }
            }
            catch (Exception ex)
            {
                // A failure while setting one file's value is logged, and the loop continues with
                // the remaining files.
                Logger.Error($"Unable to set date value for {file.FileName}", ex);
                continue;
            }
        }
    }

    protected override bool TryAssignValue(
        UploadContext context,
        PluginWeb_File file,
        PluginWeb_Property plugProp,
        object nativeModelSavedDate,
        ref string logMessage)
    {
        // TryGetFileValue returns false, so this branch runs on every call, and the
        // nativeModelSavedDate argument is not read.
        if (!TryGetFileValue(context, file, out string fileValue))
        {
            logMessage = "Failed to retrieve property from " + file.NativeCadName + ".";
            return false;
        }
        return true;
    }

    public override string GetNativeCadValueString(PluginWeb_File file)
    {
        PluginWeb_Property prop = GetPluginPropertyIfExists(file);
        // Returns null when the property is missing or no date was set.
        return prop?.DateTimeValue?.ToString();
    }

    public override bool CanProcessFiles(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }
    
    /// <summary>
    /// Returns true only for a model file in cloud mode (not local mode) whose LastUpload is
    /// non-empty and whose BoxData version is "1.0.0". Every other file gets its date filled.
    /// </summary>
    private bool Skip(PluginWeb_File file)
    {
        if (file == null || !file.IsModel()) return false;

        if (!FeatureFlags.IsLocalMode() && FeatureFlags.IsCloudMode())
        {
            if (string.IsNullOrEmpty(file.LastUpload)) return false;
            if (file.BoxData?.Version == "1.0.0") return true;
        }

        return false;
    }
}
