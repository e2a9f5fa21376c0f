/*
 * Holds an integer-typed Version property for models, IFC files, drawings and views, turned on
 * only by a feature flag. ApplyVersionText copies each upload's Version into the property's
 * TextValue, and GetValueToUpload reads it back. The class never determines a value:
 * TryDeterminePropertyValue always returns false. Because of that, TrySetValue always reports an
 * error and writes nothing.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;

internal sealed class VersionPropertyDefinition : CustomPropertyBase
{
    private readonly string _pluginName;

    public VersionPropertyDefinition()
    {
        _pluginName = ResourceFactory.GetString("CALBEDEX_BIM_PLGIN_VERSION");
    }

    public override string GetPropertyName => _pluginName;

    public override EntityId GetPropertyDefinitionId => EntityId.Version;

    /// <summary>
    /// Unlike the Level and Discipline properties, this one is required for all four listed asset
    /// types, including models and IFC files.
    /// </summary>
    public override List<AssetType> GetRequiredAssetTypes => new List<AssetType>() { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };

    public override int GetMaxTextLength => 75;

    public override int GetSectionOrder => 2;

    /// <summary>
    /// Declared as Integer, yet the value is kept in TextValue, filled from file.Version in
    /// ApplyVersionText.
    /// </summary>
    public override PropertyTypeEnum GetPropertyType => PropertyTypeEnum.Integer;

    // Retrieve and prepare the plugin specific PluginWeb_Property.
    public override PluginWeb_Property GetNewPluginProperty()
    {
        var pluginWeb_Property = new PluginWeb_Property();
        pluginWeb_Property.PropertyName = GetPropertyName;
        pluginWeb_Property.RequiredForAssetTypes = GetRequiredAssetTypes.ToIntsList();
        pluginWeb_Property.PropertyDefinitionMasterID = GetPropertyDefinitionId;
        pluginWeb_Property.PropertyType = GetPropertyType;
        pluginWeb_Property.TextValue = null;
        pluginWeb_Property.DropdownValue = null;
        return pluginWeb_Property;
    }

    public override bool IsApplicable(UploadContext settings)
    {
        // Applicability depends only on the feature flag; the upload context is not consulted.
        return FeatureFlags.IsVersionEnabled();
    }

    public override bool TryDeterminePropertyValue(UploadContext settings, PluginWeb_File file, out string logMessage)
    {
        logMessage = string.Empty;
        return false;
    }

    public override bool CanAddToFolder(List<PluginWeb_Folder> model, PluginWeb_File ifcFile)
    {
        return false;
    }

    public override void ApplyVersionText(UploadContext settings, List<PluginWeb_File> uploads)
    {
        foreach (var file in uploads)
        {
            var property = GetPropertyIfExists(file);
            // Uploads without the version property are skipped, with no log entry.
            if (property == null)
            {
                continue;
            }
            // An exception for one file is logged to file without being shown to the user, and the
            // loop continues with the next upload.
            try
            {
                property.TextValue = file.Version;
                continue;
            }
            catch (Exception ex)
            {
                AppInfo2.GetInstance().LogMessage($"Could not set the version property of {file.FileName}", ex, false, true);
                continue;
            }
        }
    }

    protected override bool TrySetValue(UploadContext settings, PluginWeb_File file, PluginWeb_Property prop, object value, ref string errorMessage)
    {
        // The out value is only the empty log message and is discarded. Since
        // TryDeterminePropertyValue always returns false, this branch is always taken and value is
        // never used.
        if (!TryDeterminePropertyValue(settings, file, out var determinedValue))
        {
            errorMessage = $"{file.Name} unable to handle PropertyValue";
            return false;
        }
        return true;
    }

    public override string GetValueToUpload(PluginWeb_File file)
    {
        PluginWeb_Property property = GetPropertyIfExists(file);
        if (property != null)
        {
            return property.TextValue;
        }
        else
        {
            // Unlike the failure in ApplyVersionText, a missing property here is shown to the user
            // and logged, and null is uploaded.
            AppInfo2.GetInstance().LogMessage($"File {file.Guid} didn't have a version property", null, displayToUser: true, logErrorToFile: true);
        }
        return null;
    }

    public override bool CanSaveFiles(UploadContext settings, List<PluginWeb_File> files)
    {
        return true;
    }
}
