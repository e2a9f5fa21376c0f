/*
 * Maintains a text property holding each file's name and keeps PluginWeb_File.FileName in step
 * with it. ProcessFiles prefers a name looked up by native file GUID from DisciplineHelper and
 * otherwise falls back to the file's current name; edits and initialization fall back to the box
 * name or native CAD name instead. Every value passes through TrimInvalidFileChars, and FileName
 * is rebuilt with an extension: the native CAD one for models, a fixed resource suffix for
 * everything else. Model files are reported as not editable.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FileNamePropertyProvider : FilePropertyHandler
{
    public override string GetDisplayName() => MessageCatalog.FileName.GetText();

    public override LongId GetPropertyDefinitionId() => (LongId)(-991L);

    public override List<ViewKind> GetAssetTypes() => new List<ViewKind> { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing, ViewKind.View };

    public override int GetPriority() => 425;

    public override int ExpectedSmallestAmbit() => 1;

    public override bool SupportsEditing() => true;

    public override PropertyKind GetAssetKind() => PropertyKind.Text;

    public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property GetEmptyPropertyObject()
    {
        var pw_Property = new PluginWeb_Property()
        {
            PropertyName = GetDisplayName(),

            RequiredForAssetTypes = GetAssetTypes(),

            PropertyDefinitionMasterID = GetPropertyDefinitionId(),

            PropertyType = GetAssetKind(),

            TextValue = null,

            DropdownValue = null,

            DoubleClickToEdit = true
        };

        return pw_Property;
    }

    public override bool IsRequired(UploadPluginBase model)
    {
        return true;
    }

    public override bool CheckEditable(UploadPluginBase model, PluginWeb_File file, out string error)
    {
        error = string.Empty;
        // Only non-model files can be renamed.
        return !file.IsModel();
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> folderTree, PluginWeb_File file)
    { return false; }

    public override void ProcessFiles(UploadPluginBase model, List<PluginWeb_File> files)
    {
        // One lookup for the whole batch, matched to files by NativeFileGuid inside the loop.
        var fileNameDict = DisciplineHelper.GetUidFileNameList(model, GetPropertyDefinitionId(), files);

        foreach (var file in files)
        {
            var pw_Property = FindPropertyFor(file);

            if (pw_Property == null) continue;

            try
            {
                // With no match, Find yields the default, and the null-conditional checks below
                // then route the file to the else branch.
                var uidName = fileNameDict.Find((it) => it.Key == file.NativeFileGuid);

                string fileName;

                if (!string.IsNullOrEmpty(uidName?.Key) && !string.IsNullOrEmpty(uidName?.Value))
                {
                    fileName = TrimInvalidFileChars(uidName.Value);

                    pw_Property.TextValue = fileName;

                    // The property keeps the bare name while FileName gets the extension appended.
                    file.FileName = GetFileNameWithExtension(fileName, file);
                }
                else
                {
                    // In the fallback only the property is updated; FileName itself is left as it
                    // was.
                    var curTitle = TrimInvalidFileChars(file.FileName);

                    pw_Property.TextValue = curTitle;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337315706) + file.FileName, ex);
            }
        }
    }

    static string GetFileName(PluginWeb_File file)
    {
        // A missing BoxData or blank box name falls back to NativeCadName.
        var fileName = file.BoxData?.BoxName;

        if (string.IsNullOrWhiteSpace(fileName)) fileName = file.NativeCadName;

        return fileName;
    }

    protected override bool ValidateFileProperty(UploadPluginBase model, PluginWeb_File file, PluginWeb_Property pw_Property, object value, ref string error)
    {
        string newValue = Convert.ToString(value);

        var mpw_Property = FindPropertyFor(file);

        if (mpw_Property == null) return false;

        var oldFileName = GetFileName(file);

        // An empty edit reverts to the name from GetFileName, not to the previous TextValue.
        string curTitle = !string.IsNullOrEmpty(newValue) ? TrimInvalidFileChars(newValue) : TrimInvalidFileChars(oldFileName);

        file.FileName = GetFileNameWithExtension(curTitle, file);

        mpw_Property.TextValue = curTitle;

        return true;
    }

    static string GetFileNameWithExtension(string fileName, PluginWeb_File file)
    {
        if (file.IsModel())
        {
            var extension = Path.GetExtension(file.NativeCadName);

            // The suffix is stripped before the native extension is checked, so with NativeCadName
            // "Site.ifc" a name "Plan" becomes "Plan.ifc", while a name already ending in ".ifc"
            // is left unchanged.
            fileName = SystemHelpers.StripSuffix(fileName);

            if (fileName != null)
                if (!fileName.EndsWith(extension))
                    fileName += extension;

            return fileName;
        }
        // Non-model files get the fixed suffix appended only when they do not already end with it.
        if (fileName != null && !fileName.EndsWith(ResourceStrings.LookupString(-337330527)))
            fileName += ResourceStrings.LookupString(-337330527);

        return fileName;
    }

    public override void InitializeProperty(PluginWeb_File file, PluginWeb_Property pw_Property)
    {
        if (pw_Property == null) return;

        pw_Property.TextValue = TrimInvalidFileChars(GetFileName(file));
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        var mpw_Property = FindPropertyFor(file);

        if (mpw_Property != null) return mpw_Property.TextValue;

        // A missing property is logged with the file's GUID and yields null.
        Logger.LogError(ResourceStrings.LookupString(-337315636) + file.NativeFileGuid + ResourceStrings.LookupString(-337315011), null);

        return null;
    }

    public override bool CanProcess(UploadPluginBase model, List<PluginWeb_File> fileInfo)
    { return true; }

    private string TrimInvalidFileChars(string fileName)
    {
        // Sanitizing runs first, then the suffix is stripped from the sanitized name.
        return SystemHelpers.StripSuffix(SystemHelpers.SanitizeFileName(fileName));
    }
}
