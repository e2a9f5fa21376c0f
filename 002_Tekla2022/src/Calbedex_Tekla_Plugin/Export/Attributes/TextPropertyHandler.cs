/*
 * Provides a free-text property for drawing and view files whose value is filled from the
 * discipline selection in the upload settings. The fill step writes into each file's text property
 * either one constant value or a per-file value taken from the cache. TrySetValue stores any value
 * as text, and GetTextValue and GetRequiredValue read it back through the fixed id. The property
 * reports itself as not editable and not required for any file. It counts as applicable once any
 * stored file carries non-blank text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class TextPropertyHandler : FilePluginBase
{
    /// <summary>
    /// Fixed id; CreateProperty, GetTextValue and IsApplicable locate the property through it,
    /// either directly or through the override that returns it.
    /// </summary>
    private static readonly int TextPropertyId = -994;

    public static string GetPropertyName()
    {
        return Localizer.TranslateWithFallback(StringPool.GetString(744370931), StringPool.GetString(744370966));
    }
    public override string GetPluginName()
    {
        return GetPropertyName();
    }

    public override LongId __ne8f98bbec285f41a08d59f36()
    {
        return (LongId)TextPropertyId;
    }

    public override List<ResourceKind> GetAllowedAssetTypes()
    {
        return new List<ResourceKind>() { ResourceKind.Drawing, ResourceKind.View };
    }

    public override int GetSortOrder()
    {
        return 100;
    }

    public override int GetVersion()
    {
        return 19;
    }

    public override bool IsSupported()
    {
        return true;
    }

    public override PropertyType GetFileTypeInfo()
    {
        return PropertyType.Text;
    }

    public override string GetDescription()
    {
        return CommandFactory.myi.__n491ece08d252976eeff24f75();
    }

    public override PluginWeb_Property CreateProperty()
    {
        return new PluginWeb_Property
        {
            PropertyName = GetPluginName(),
            RequiredForAssetTypes = GetAllowedAssetTypes(),
            PropertyDefinitionMasterID = __ne8f98bbec285f41a08d59f36(),
            PropertyType = GetFileTypeInfo(),
            TextValue = null,
            DropdownValue = null,
        };

    }

    public static string GetTextValue(PluginWeb_File pluginWeb_File)
    {
        // Returns null for a null file, a missing property or a property without text;
        // whitespace-only text is returned as it is.
        var @do = pluginWeb_File?.GetPropertyIfExists((LongId)TextPropertyId);
        if (@do != null
            && @do.TextValue != null)
        {
            return @do.TextValue;
        }
        return null;
    }

    public override bool CheckEditable(UploadPluginBase attributeContext, PluginWeb_File pluginWeb_File, out string exceptionMessage)
    {

        exceptionMessage = string.Empty; return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> foldersToBuildSet, PluginWeb_File pluginWeb_File)
    {
        return false;
    }

    public override bool IsApplicable(UploadPluginBase attributeContext)
    {
        // Returns true at the first stored file whose property holds text other than whitespace;
        // an empty collection or values that are all blank give false.
        foreach (PluginWeb_File pluginWeb_File in attributeContext.GetSettingsStore().dje_zKAGYFW9RC77FPFQ_ejd)
        {
            PluginWeb_Property pluginWeb_Property = pluginWeb_File.GetPropertyIfExists(__ne8f98bbec285f41a08d59f36());
            if (pluginWeb_Property == null)
            {
                continue;
            }

            if (!string.IsNullOrWhiteSpace(pluginWeb_Property.TextValue))
            {
                return true;
            }
        }

        return false;
    }

    public override void __nd7365f7c1c19854ffde08fc7(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        PluginWeb_DisciplineSelection disciplineSelection = attributeContext.GetSettingsStore().syo.mre();
        // Without a discipline selection, no file is touched.
        if (disciplineSelection == null)
        {
            return;
        }

        foreach (PluginWeb_File pluginWeb_File in pluginWeb_Files)
        {
            PluginWeb_Property property = FindProperty(pluginWeb_File);
            if (property == null)
            {
                continue;
            }

            // Constant mode takes precedence: every file with the property gets the same
            // ConstantValueDiscipline, even when a Discipline name is also set.
            if (disciplineSelection.ConstantDiscipline)
            {
                property.TextValue = disciplineSelection.ConstantValueDiscipline;
                continue;
            }

            // Otherwise the text is the cache's dmw result for this file's NativeFileGuid and the
            // discipline name; a blank name leaves the existing value in place.
            if (!string.IsNullOrWhiteSpace(disciplineSelection.Discipline))
            {
                property.TextValue = attributeContext.GetCache().dmw(pluginWeb_File.NativeFileGuid, disciplineSelection.Discipline);
            }
        }
    }

    protected override bool TrySetValue(UploadPluginBase attributeContext, PluginWeb_File pluginWeb_File, PluginWeb_Property property, object value, ref string exceptionMessage)
    {
        if (property == null)
        {
            // The message is built around the file's NativeCadName, so pluginWeb_File must not be
            // null when the property is missing.
            exceptionMessage = string.Concat(StringPool.GetString(744387931), pluginWeb_File.NativeCadName, StringPool.GetString(744370951));
            return false;
        }

        // No check against a list of allowed values is made: any value is stored in its string
        // form, and Convert.ToString turns a null object into an empty string.
        property.TextValue = Convert.ToString(value);
        return true;
    }

    public override string GetRequiredValue(PluginWeb_File pluginWeb_File)
    {
        return GetTextValue(pluginWeb_File);
    }

    public override bool CanApplyToFiles(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        return true;
    }
}
