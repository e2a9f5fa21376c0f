/*
 * Keeps a text property holding a file's normalized name in step with the file's FileName. In bulk
 * application, a value looked up by native file GUID replaces the name and is written back with an
 * extension; without one, the current file name is only normalized into the property. User edits
 * go through TrySetValue, which falls back to the box or native CAD name when the value is
 * cleared.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class FilePropertyPlugin : FilePluginBase
{
    public override string GetPluginName() => CommandFactory.mtd.__n491ece08d252976eeff24f75();

    /// <summary>
    /// Constant id used both as the property's PropertyDefinitionMasterID and as the lookup key
    /// passed to DisciplineService.jtg.
    /// </summary>
    public override LongId __ne8f98bbec285f41a08d59f36() => (LongId)(-991L);

    public override List<ResourceKind> GetAllowedAssetTypes() => new List<ResourceKind> { ResourceKind.Model, ResourceKind.IFC, ResourceKind.Drawing, ResourceKind.View };

    public override int GetSortOrder() => 425;

    public override int GetVersion() => 1;

    public override bool IsSupported() => true;

    public override PropertyType GetFileTypeInfo() => PropertyType.Text;

    public override PluginWeb_Property CreateProperty() => new PluginWeb_Property
    {
        PropertyName = GetPluginName(),
        RequiredForAssetTypes = GetAllowedAssetTypes(),
        PropertyDefinitionMasterID = __ne8f98bbec285f41a08d59f36(),
        PropertyType = GetFileTypeInfo(),
        TextValue = null,
        DropdownValue = null,
        DoubleClickToEdit = true
    };

    public override bool IsApplicable(UploadPluginBase _) => true;

    public override bool CheckEditable(UploadPluginBase _, PluginWeb_File file, out string propertyTextValue)
    {
        propertyTextValue = string.Empty;
        // Only non-model files can be edited; the out text is always empty.
        return !file.IsModel();
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> __, PluginWeb_File _) => false;

    public override void __nd7365f7c1c19854ffde08fc7(UploadPluginBase _, List<PluginWeb_File> files)
    {
        // Fetched once for the whole list before the loop; entries are matched to files by
        // NativeFileGuid below.
        var keyValues = DisciplineService.jtg(_, __ne8f98bbec285f41a08d59f36(), files);

        foreach (var file in files)
        {
            var property = FindProperty(file);

            // Files that don't carry this property are left untouched.
            if (property == null)
                continue;

            try
            {
                // Find returns the first match, so a duplicated GUID uses its first entry; no
                // match gives null, which the null-conditional checks below handle.
                var keyValue = keyValues.Find(kv => kv.Key == file.NativeFileGuid);

                if (!string.IsNullOrEmpty(keyValue?.Key) && !string.IsNullOrEmpty(keyValue?.Value))
                {
                    var nameWithoutExt = NormalizeName(keyValue.Value);

                    property.TextValue = nameWithoutExt;

                    // Only a looked-up value renames the file; the else branch changes the
                    // property text but not FileName.
                    file.FileName = EnsureExtension(nameWithoutExt, file);
                }
                else
                {
                    var nameWithoutExt = NormalizeName(file.FileName);

                    property.TextValue = nameWithoutExt;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged per file and the loop continues with the next file.
                Logger.LogFatal(StringPool.GetString(744371108) + file.FileName, ex);
            }
        }
    }

    private static string GetBoxOrCadName(PluginWeb_File file)
    {
        var boxName = file.BoxData?.BoxName;

        // A whitespace-only box name counts as missing, so "  " falls back to NativeCadName.
        return string.IsNullOrWhiteSpace(boxName) ? file.NativeCadName : boxName;
    }

    protected override bool TrySetValue(UploadPluginBase _, PluginWeb_File file, PluginWeb_Property ___, object newValue, ref string ____)
    {
        var value = Convert.ToString(newValue);
        var propertyValue = FindProperty(file);

        if (propertyValue == null)
            return false;

        // Computed even when a value is given, though it is only used for an empty value.
        var fallbackName = GetBoxOrCadName(file);

        //if the user removed the property value let's fall back on the file name from the Calbedex Box
        var name = !string.IsNullOrEmpty(value)
            ? NormalizeName(value)
            : NormalizeName(fallbackName);

        //Update native file name here (the value we'll match this with on any uploads that occur after this edit)
        file.FileName = EnsureExtension(name, file);

        //update the property with the value we'll show in the UI
        propertyValue.TextValue = name;

        return true;
    }

    private static string EnsureExtension(string file, PluginWeb_File uploadFile)
    {
        if (uploadFile.IsModel())
        {
            // Taken from the native CAD name, e.g. "A.ifc" gives ".ifc", so "Wall" becomes
            // "Wall.ifc". If NativeCadName has no extension this is empty, and EndsWith("") is
            // true, so nothing is appended.
            var fileExt = Path.GetExtension(uploadFile.NativeCadName);

            file = SystemHelpers.SanitizeFileName(file);

            // The check is case-sensitive: "Wall.IFC" with ".ifc" becomes "Wall.IFC.ifc".
            if (file != null && !file.EndsWith(fileExt))
                file += fileExt;

            return file;
        }

        // Non-model files get a fixed pooled string appended instead, and this branch does not
        // sanitize.
        if (file != null && !file.EndsWith(StringPool.GetString(744387971)))
            file = file + StringPool.GetString(744387971);

        return file;
    }

    public override void OnPropertyApplied(PluginWeb_File file, PluginWeb_Property propertyValue)
    {
        if (propertyValue != null)
            propertyValue.TextValue = NormalizeName(GetBoxOrCadName(file));
    }

    public override string GetRequiredValue(PluginWeb_File file)
    {
        var value = FindProperty(file);

        if (value != null)
            return value.TextValue;

        //Something went wrong
        Logger.LogFatal(StringPool.GetString(744371182) + file.NativeFileGuid + StringPool.GetString(744370207), null);
        // Callers get null when the file lacks this property.
        return null;
    }

    public override bool CanApplyToFiles(UploadPluginBase _, List<PluginWeb_File> __) => true;

    private string NormalizeName(string value)
    {
        var name = value;
        // StripSuffix runs before sanitizing, so sanitizing acts on the already-stripped name.
        var normalized = SystemHelpers.SanitizeFileName(SystemHelpers.StripSuffix(name));
        return normalized;
    }
}
