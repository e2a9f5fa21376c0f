/*
 * Defines the text property "IFC Saved View name" for IFC files. It reports itself disabled, and
 * CanHandle returns false. Even so, ApplyValues copies each file's IFCConfiguration into its
 * property, and TryUpdateValue stores any given value as text.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class IfcConfigPropertyPlugin : PluginPropertyBase
{
    public override string PropertyName()
    {
        return FormatHelper.Localize("IFC Saved View name");
    }

    public override EntityId PropertyDefinitionId()
    {
        return EntityId.IfcSavedViewName;
    }

    public override List<AssetFileType> RequiredAssetTypes()
    {
        return new List<AssetFileType>() { AssetFileType.IFC };
    }

    public override int SortOrder()
    {
        return 0;
    }

    public override int Priority()
    {
        return 0;
    }

    /// <summary>
    /// Disabled, and paired with CanHandle returning false below.
    /// </summary>
    public override bool IsEnabled()
    {
        return false;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public override string DisplayLabel()
    {
        return FormatHelper.Localize("This property will return the IFC saved view name from a selected model");
    }

    /// <summary>
    /// Template with null text and dropdown; AdditionalText is not set here.
    /// </summary>
    public override PluginWeb_Property CreatePropertyDefinition()
    {
        var propertyModelNumber = new PluginWeb_Property();
        propertyModelNumber.PropertyName = PropertyName();
        propertyModelNumber.PropertyDefinitionMasterID = PropertyDefinitionId();
        propertyModelNumber.PropertyType = PropertyType();
        propertyModelNumber.TextValue = null;
        propertyModelNumber.RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(RequiredAssetTypes());
        propertyModelNumber.DropdownValue = null;

        return propertyModelNumber;
    }

    public override void ApplyValues(UploadContext projectDescriptor, List<PluginWeb_File> allInputFiles)
    {
        // Files without this property are skipped; a null or empty configuration is shown as
        // "Default".
        foreach (var file in allInputFiles)
        {
            PluginWeb_Property propertyModelNumber = GetFileProperty(file);

            if (propertyModelNumber != null)
            {
                propertyModelNumber.TextValue = string.IsNullOrEmpty(file.IFCConfiguration) ? "Default" : file.IFCConfiguration;
            }
        }
    }

    public override bool TryGetDefaultText(UploadContext projectDescriptor, PluginWeb_File file, out string errorMessage)
    {
        errorMessage = string.Empty;
        return false;
    }

    public override bool MatchesFolder(List<PluginWeb_Folder> availableFolder, PluginWeb_File file)
    {
        return false;
    }

    public override bool CanHandle(UploadContext projectDescriptor)
    {
        return false;
    }

    /// <summary>
    /// Any value is stored as its string form, and a null value becomes an empty string through
    /// Convert.ToString. Only a null property fails, with a message naming the file's native CAD
    /// name.
    /// </summary>
    protected override bool TryUpdateValue(UploadContext projectDescriptor, PluginWeb_File file, PluginWeb_Property pluginWebProperty, object value, ref string errorMessage)
    {
        if (pluginWebProperty != null)
        {
            string stringValue = Convert.ToString(value);
            pluginWebProperty.TextValue = stringValue;
            return true;
        }

        errorMessage = "PluginPropertiesIFCViewID.GetPropertyValue returned NULL on file with file name " + file.NativeCadName + ". Did not match property name";
        return false;
    }

    /// <summary>
    /// Returns null, not an empty string, when the file has no such property.
    /// </summary>
    public override string GetValue(PluginWeb_File file)
    {
        PluginWeb_Property propertyModelNumber = GetFileProperty(file);

        if (propertyModelNumber != null)
        {
            return propertyModelNumber.TextValue;
        }
        return null;
    }

    public override bool CanApply(UploadContext projectDescriptor, List<PluginWeb_File> allInputFiles)
    {
        return true;
    }
}
