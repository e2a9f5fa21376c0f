/*
 * Holds a text Discipline property for drawings and views, which the class never computes on its
 * own. ApplyDiscipline fills it from the upload options, with either one constant value for every
 * file or a per-file lookup through settings.PartAnalysis. TrySetValue writes a value handed to
 * it. GetDisciplineText and GetValueToUpload read the stored text back. HasNonBlankValue reports
 * whether any model file already carries non-blank text.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;

internal sealed class DisciplinePropertyDefinition : CustomPropertyBase
{
    /// <summary>
    /// Static, so the resource lookup runs once and every instance shares the result;
    /// GetDisciplineText, being static, also depends on these fields.
    /// </summary>
    private static readonly string _pluginName = ResourceFactory.GetString("CALBEDEX_BIM_PLGIN_PROJECT_DISCIPLINE");

    private static readonly EntityId _propertyDefinitionId = EntityId.Discipline;

    public override string GetPropertyName => _pluginName;

    public override EntityId GetPropertyDefinitionId => _propertyDefinitionId;

    /// <summary>
    /// A new list is built on each access, so a caller that changes the returned list does not
    /// change what later callers see.
    /// </summary>
    public override List<AssetType> GetRequiredAssetTypes => new List<AssetType>() { AssetType.Drawing, AssetType.View };

    public override int GetMaxTextLength => 100;

    public override int GetSectionOrder => 19;

    public override PropertyTypeEnum GetPropertyType => PropertyTypeEnum.Text;

    // Retrieve and prepare the plugin specific PluginWeb_Property.
    public override PluginWeb_Property GetNewPluginProperty()
    {
        var pluginWeb_Property = new PluginWeb_Property();
        pluginWeb_Property.PropertyName = GetPropertyName;
        pluginWeb_Property.RequiredForAssetTypes = GetRequiredAssetTypes.ToIntsList();
        pluginWeb_Property.PropertyDefinitionMasterID = GetPropertyDefinitionId;
        pluginWeb_Property.PropertyType = GetPropertyType;
        // Both value slots start empty; ApplyDiscipline or TrySetValue fill TextValue later.
        pluginWeb_Property.TextValue = null;
        pluginWeb_Property.DropdownValue = null;
        return pluginWeb_Property;
    }

    public static string GetDisciplineText(PluginWeb_File file)
    {
        // A null file makes prt null through the null-conditional, so the method returns null
        // instead of throwing.
        var prt = file?.GetPropertyIfExists(_propertyDefinitionId);
        // Null is returned both when the property is absent and when it has no text, so callers
        // cannot tell the two cases apart.
        if (prt != null && prt.TextValue != null)
        {
            return prt.TextValue;
        }
        return null;
    }

    public override bool TryDeterminePropertyValue(UploadContext settings, PluginWeb_File file, out string logMessage)
    {
        logMessage = $"{GetPropertyName} - Skipped";
        return false;
    }

    public override bool CanAddToFolder(List<PluginWeb_Folder> model, PluginWeb_File ifcFile)
    {
        return false;
    }

    public override bool HasNonBlankValue(UploadContext settings)
    {
        // Only settings.Data.ModelFiles are checked, not the uploads; an empty list gives false.
        foreach (var modelFile in settings.Data.ModelFiles)
        {
            var prt = modelFile.GetPropertyIfExists(GetPropertyDefinitionId);
            if (prt == null)
            {
                continue;
            }
            // The first file with text that is not just whitespace ends the scan with true; files
            // whose property is missing or blank are passed over.
            if (!string.IsNullOrWhiteSpace(prt.TextValue))
            {
                return true;
            }
        }
        return false;
    }

    public override void ApplyDiscipline(UploadContext settings, List<PluginWeb_File> uploads)
    {
        var discipline = settings.Data.Options.DisciplineSelection;
        // Without a discipline selection, existing values on the uploads are left as they are.
        if (discipline == null)
        {
            return;
        }
        foreach (var file in uploads)
        {
            var str = GetPropertyIfExists(file);
            if (str == null)
            {
                continue;
            }
            // Constant mode takes precedence, so every file gets the same ConstantValueDiscipline
            // and the per-file lookup is skipped.
            if (discipline.ConstantDiscipline)
            {
                str.TextValue = discipline.ConstantValueDiscipline;
                continue;
            }
            // If constant mode is off and Discipline is blank, TextValue is left untouched.
            if (!string.IsNullOrWhiteSpace(discipline.Discipline))
            {
                str.TextValue = settings.PartAnalysis.GetDisciplineFromFile(file.Guid, discipline.Discipline);
            }
        }
    }

    protected override bool TrySetValue(UploadContext settings, PluginWeb_File file, PluginWeb_Property prop, object value, ref string errorMessage)
    {
        // A missing property is reported through errorMessage rather than created here.
        if (prop == null)
        {
            errorMessage = file.Name + " has no discipline property.";
            return false;
        }
        // Convert.ToString turns a null value into an empty string, so the call succeeds and
        // clears the text.
        prop.TextValue = Convert.ToString(value);
        return true;
    }

    public override string GetValueToUpload(PluginWeb_File file)
    {
        return GetDisciplineText(file);
    }

    public override bool CanSaveFiles(UploadContext settings, List<PluginWeb_File> files)
    {
        return true;
    }
}
