/*
 * Fills and reads a text-typed discipline property on uploaded drawings and views, keyed by a
 * fixed property definition id that the static constructor stores. ProcessFiles reads the export
 * discipline selection from the upload state and writes each file's property value, either as a
 * constant or as a value fetched per file through the session gateway. IsRequired scans every file
 * in the upload state and answers true once one carries a non-blank value, while GetFileValue and
 * GetDisciplineValue read the stored text back.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class PropertiesConfig_Discipline : FilePropertyHandler
{
    static PropertiesConfig_Discipline()
    {
        // The shared field is what GetPropertyDefinitionId casts, so the empty property object and
        // the lookup in IsRequired both use this id.
        fixedDefinitionId = -994;
    }

    public static string GetDisplayName2()
    {
        return LocalizationManager.TranslateWithFallback(ResourceStrings.LookupString(-337315375), ResourceStrings.LookupString(-337315788), Array.Empty<object>());
    }

    public override string GetDisplayName() => GetDisplayName2();

    public override LongId GetPropertyDefinitionId() => (LongId)fixedDefinitionId;

    public override List<ViewKind> GetAssetTypes() => new List<ViewKind> { ViewKind.Drawing, ViewKind.View };

    public override int ExpectedSmallestAmbit() => 19;
    public override int GetPriority() => 100;
    public override bool SupportsEditing() => true;

    public override PropertyKind GetAssetKind() => PropertyKind.Text;

    public override string GetDescription() => MessageCatalog.DisciplineDescription.Translate();

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var property = new PluginWeb_Property()
        {
            PropertyName = GetDisplayName(),
            RequiredForAssetTypes = GetAssetTypes(),
            PropertyDefinitionMasterID = GetPropertyDefinitionId(),
            PropertyType = GetAssetKind(),
            TextValue = null,
            DropdownValue = null
        };
        return property;
    }

    public static string GetDisciplineValue(PluginWeb_File file)
    {
        // A null file gives a null property and so a null result; the literal id here equals the
        // one set in the static constructor.
        var p = file?.GetPropertyIfExists((LongId)(-994L));
        if (p != null && p.TextValue != null)
        {
            return p.TextValue;
        }
        return null;
    }

    public override bool CheckEditable(UploadPluginBase settings, PluginWeb_File file, out string error)
    {
        error = string.Empty;
        return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        return false;
    }

    public override bool IsRequired(UploadPluginBase settings)
    {
        // Missing and whitespace-only values are skipped, so files holding null, " " and "Civil"
        // return true only at the third.
        foreach (var f in settings.GetUploadState2().Files)
        {
            var p = f.GetPropertyIfExists(GetPropertyDefinitionId());
            if (p == null)
            {
                continue;
            }

            if (!string.IsNullOrWhiteSpace(p.TextValue))
            {
                return true;
            }
        }
        return false;
    }

    public override void ProcessFiles(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        // Without a selection nothing is written and every file keeps its current value.
        PluginWeb_DisciplineSelection disc = settings.GetUploadState2().UploadSettings.GetExportDiscipline();
        if (disc == null)
        {
            return;
        }

        foreach (var f in listFiles)
        {
            // Files that lack the property are left untouched.
            var p = FindPropertyFor(f);
            if (p == null)
            {
                continue;
            }
            
            // A constant discipline takes precedence over the per-file lookup and is written even
            // when its value is null or blank.
            if (disc.ConstantDiscipline) 
            {
                p.TextValue = disc.ConstantValueDiscipline;
                continue;
            }

            // With neither a constant nor a discipline name set, the property keeps whatever value
            // it already had.
            if (!string.IsNullOrWhiteSpace(disc.Discipline))
            {
                p.TextValue = settings.GetUploadSession().GetGateway().GetValue(disc.Discipline, f.NativeFileGuid);
            }
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase Settings, PluginWeb_File file, PluginWeb_Property property, object v, ref string error)
    {
        if (property == null)
        {
            // Validation fails when the file has no such property, and the message includes the
            // file's CAD name.
            error = ResourceStrings.LookupString(-337330567) + file.NativeCadName + ResourceStrings.LookupString(-337315803);
            return false;
        }
        // Convert.ToString turns a null value into an empty string, so the stored text is empty
        // rather than null.
        property.TextValue = Convert.ToString(v);
        return true;
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        return GetDisciplineValue(file);
    }

    public override bool CanProcess(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        return true;
    }
}
