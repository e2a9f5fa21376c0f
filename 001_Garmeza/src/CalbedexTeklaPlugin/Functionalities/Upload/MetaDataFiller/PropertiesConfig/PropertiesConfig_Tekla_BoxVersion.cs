/*
 * Supplies the read-only box version text property, definition id -990, for models, IFC files,
 * drawings and views, and copies each file's BoxData.Version into it during ProcessFiles. Because
 * CheckEditable always returns false, ValidateFileProperty rejects every edit. GetFileValue logs
 * an error and returns null for files that lack the property.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PropertiesConfig_Tekla_BoxVersion : FilePropertyHandler
{
    public override string GetDisplayName() => MessageCatalog.BoxVersionName.Translate();
    public override LongId GetPropertyDefinitionId() => (LongId)(-990L);
    public override List<ViewKind> GetAssetTypes() => new List<ViewKind> { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing, ViewKind.View };
    public override int ExpectedSmallestAmbit() => 2;
    public override int GetPriority() => 75;
    public override bool SupportsEditing() => true;
    public override PropertyKind GetAssetKind() => PropertyKind.Text;
    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var property = new PluginWeb_Property()
        {
            PropertyName = GetDisplayName(),
            RequiredForAssetTypes = GetAssetTypes(),
            PropertyDefinitionMasterID = GetPropertyDefinitionId(),
            PropertyType = GetAssetKind(),
            TextValue = null,
            DropdownValue = null,
        };
        return property;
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

    public override void ProcessFiles(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        foreach (var f in listFiles)
        {
            var p = FindPropertyFor(f);
            if (p == null)
            {
                continue;
            }

            try
            {
                // Any exception while reading BoxData, such as a missing BoxData object, is logged
                // with the file name and leaves that file's previous text in place. The loop then
                // continues with the next file.
                p.TextValue = f.BoxData.Version;
            }
            catch (Exception e)
            {
                Logger.LogError(ResourceStrings.LookupString(-337315045) + f.FileName, e);
            }
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase Settings, PluginWeb_File file, PluginWeb_Property property, object v, ref string error)
    {
        // CheckEditable returns false for every file, so this branch always runs and validation
        // always reports the error that names NativeCadName.
        if (!CheckEditable(Settings, file, out _))
        {
            error = ResourceStrings.LookupString(-337330567) + file.NativeCadName + ResourceStrings.LookupString(-337314976);
            return false;
        }
        return true;
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        var p = FindPropertyFor(file);
        if (p != null)
        {
            return p.TextValue;
        }
        // A missing property is logged with the file's NativeFileGuid and reported as null rather
        // than as an empty string.
        Logger.LogError(ResourceStrings.LookupString(-337315636) + file.NativeFileGuid + ResourceStrings.LookupString(-337314896), null);
        return null;
    }
    
    public override bool IsRequired(UploadPluginBase settings)
    {
        // The property is required only while PluginProvider reports a connection.
        return PluginProvider.IsConnected();
    }

    public override bool CanProcess(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        return true;
    }
}
