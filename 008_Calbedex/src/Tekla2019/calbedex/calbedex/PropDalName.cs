/*
 * Supplies the text property "Model Number" for model, IFC, drawing and view files and keeps the
 * file's upload name in step with it. ApplyValues reads mappings from native file Guid to model
 * number once. A mapped number becomes both the property text and the file name, with the right
 * extension; otherwise the current file name is shown. TryUpdateValue does the same for one edited
 * value and falls back to the cleaned native CAD name when the value is empty. Both set
 * AdditionalText to a reference title whenever it differs from the chosen title, ignoring
 * extensions.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;

internal sealed class CadModelPropertyPlugin : PluginPropertyBase
{
    public override string PropertyName()
    {
        return FormatHelper.Localize("Model Number");
    }
    public override EntityId PropertyDefinitionId()
    {
        return EntityId.ModelNumber;
    }

    public override List<AssetFileType> RequiredAssetTypes()
    {
        return new List<AssetFileType>() { AssetFileType.Model, AssetFileType.IFC, AssetFileType.Drawing, AssetFileType.View };
    }

    public override int SortOrder()
    {
        return 225;
    }

    public override int Priority()
    {
        return 1;
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public override string DisplayLabel()
    {
        // The label names the current CAD program.
        return FormatHelper.Localize("CAD System : {0}", CadProgramFactory.GetCadProgram().ToString());
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        var propertyModelNumber = new PluginWeb_Property();
        propertyModelNumber.PropertyName = PropertyName();
        propertyModelNumber.RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(RequiredAssetTypes());
        propertyModelNumber.PropertyDefinitionMasterID = PropertyDefinitionId();
        propertyModelNumber.PropertyType = PropertyType();
        propertyModelNumber.TextValue = null;
        propertyModelNumber.DropdownValue = null;

        return propertyModelNumber;
    }

    public override bool CanHandle(UploadContext projectDescriptor)
    {
        return true;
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
    public override void ApplyValues(UploadContext projectDescripotr, List<PluginWeb_File> allInputFiles)
    {
        // Mappings are read once for all files; each mapping key is compared with a file's
        // NativeFileGuid.
        List<KeyValueStringString> fileMappings = MetadataReader.ReadPropertyMappings(projectDescripotr, PropertyDefinitionId(), allInputFiles);

        foreach (var file in allInputFiles)
        {
            PluginWeb_Property propertyModelNumber = GetFileProperty(file);

            if (propertyModelNumber == null)
            {
                continue;
            }

            try
            {
                KeyValueStringString modelMapping = fileMappings.Find(mapping => mapping.Key == file.NativeFileGuid);
                // Because a match requires Key to equal NativeFileGuid, hasName fails only when no
                // mapping was found or the Guid is empty. A mapping with an empty number falls
                // back to the current file name without renaming.
                bool hasName = !string.IsNullOrEmpty(modelMapping?.Key);
                bool hasNumber = !string.IsNullOrEmpty(modelMapping?.Value);

                if (hasName && hasNumber)
                {
                    propertyModelNumber.TextValue = modelMapping.Value;
                    file.FileName = GetModelTitleWithCorrectFileExtension(modelMapping.Value, file);
                }
                else
                {
                    // No mapping, so just use the current file name
                    propertyModelNumber.TextValue = file.FileName;
                }
            }
            catch (Exception exception)
            {
                // The error is logged and the loop carries on; the clash note below is still
                // computed.
                Logger.LogError("Error while using value for property Model number on file with native filename " + file.FileName, exception);
            }
            // Computed from FileName after any rename above, so the note reflects the new title.
            propertyModelNumber.AdditionalText = GetTitleClash(file.FileName, file.NativeCadName, file.ExistingBimTitle);
        }
    }

    /// <summary>
    /// The reference title is the existing BIM title when the feature flag is on, else the native
    /// name, cleaned. Both titles are compared without extensions. For example, A-101 against A-100
    /// returns A-100, and equal titles return an empty string.
    /// </summary>
    private static string GetTitleClash(string docTitle, string nativeFileName, string existingBimTitle)
    {
        string titleWithExt = FileNameHelper.CleanName(FeatureFlags.UseExistingBimTitle() ? existingBimTitle : nativeFileName);
        bool hasClash = FileNameHelper.StripExtension(docTitle) != FileNameHelper.StripExtension(titleWithExt);

        if (hasClash) return FileNameHelper.StripExtension(titleWithExt);

        return string.Empty;
    }


    /// <summary>
    /// Works on the property found by GetFileProperty rather than on the passed pluginWebProperty,
    /// and returns false if the file has none.
    /// </summary>
    protected override bool TryUpdateValue(UploadContext projectDescriptor, PluginWeb_File file, PluginWeb_Property pluginWebProperty, object value, ref string errorMessage)
    {
        var mappedTitle = Convert.ToString(value);
        var propertyModelNumber = GetFileProperty(file);
        if (propertyModelNumber == null)
        {
            return false;
        }

        // An empty value restores the cleaned native name as both title and file name and clears
        // the clash note.
        if (string.IsNullOrEmpty(mappedTitle))
        {
            // We didn't find a mapping value, so set it to the loaded nativeCadName
            string stringValue = FileNameHelper.CleanName(file.NativeCadName);
            file.FileName = GetModelTitleWithCorrectFileExtension(stringValue, file);
            propertyModelNumber.TextValue = stringValue;
            propertyModelNumber.AdditionalText = string.Empty;
            return true;
        }
        file.FileName = GetModelTitleWithCorrectFileExtension(mappedTitle, file);
        propertyModelNumber.TextValue = mappedTitle;
        propertyModelNumber.AdditionalText = GetTitleClash(mappedTitle, file.NativeCadName, file.ExistingBimTitle);
        return true;
    }

    /// <summary>
    /// Models keep the native file's extension. For example, native Plant.db1 gives .db1, so a
    /// stripped title P-100 becomes P-100.db1. Other files get ".drawing" unless they already end
    /// with it. A null title is returned unchanged.
    /// </summary>
    private static string GetModelTitleWithCorrectFileExtension(string title, PluginWeb_File file)
    {
        if (file.IsModel())
        {
            string extension = System.IO.Path.GetExtension(file.NativeCadName);
            title = FileNameHelper.StripExtension(title);
            if (title != null)
            {
                if (!title.EndsWith(extension))
                {
                    title += extension;
                }
            }
            return title;
        }

        if (title != null)
        {
            if (!title.EndsWith(".drawing"))
            {
                title += ".drawing";
            }
        }
        return title;
    }

    /// <summary>
    /// Resets the text to the cleaned native name and clears the note; file.FileName is not
    /// changed.
    /// </summary>
    public override void ResetValue(PluginWeb_File file, PluginWeb_Property propertyModelNumber)
    {
        if (propertyModelNumber != null)
        {
            propertyModelNumber.TextValue = FileNameHelper.CleanName(file.NativeCadName);
            propertyModelNumber.AdditionalText = string.Empty;
        }
    }

    public override string GetValue(PluginWeb_File file)
    {
        PluginWeb_Property propertyModelNumber = GetFileProperty(file);

        if (propertyModelNumber != null)
        {
            return propertyModelNumber.TextValue;
        }

        // A missing property is logged as an error, and null is returned.
        Logger.LogError("Property Model Number returned NULL on file with NativeFileGuid " + file.NativeFileGuid + ". Did not match property name", null);
        return null;
    }

    public override bool CanApply(UploadContext projectDescriptor, List<PluginWeb_File> allInputFiles)
    {
        return true;
    }


}
