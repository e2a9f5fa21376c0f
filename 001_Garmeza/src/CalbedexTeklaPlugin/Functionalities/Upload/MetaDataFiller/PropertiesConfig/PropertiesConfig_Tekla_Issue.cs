/*
 * Supplies the read-only issue text property, definition id -992, for drawings only. During
 * ProcessFiles it fills the property from the label of the upload-state document whose guid
 * matches the file's NativeFileGuid. Its description is chosen by the program type that
 * ValidationState reports. The property counts as required whenever the upload state holds at
 * least one document.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PropertiesConfig_Tekla_Issue : FilePropertyHandler
{
    public override string GetDisplayName() => MessageCatalog.IssueName.Translate();
    public override LongId GetPropertyDefinitionId() => (LongId)(-992L);
    public override List<ViewKind> GetAssetTypes() => new List<ViewKind> { ViewKind.Drawing };
    public override int ExpectedSmallestAmbit() => 15;
    public override int GetPriority() => 100;
    public override bool SupportsEditing() => true;

    public override PropertyKind GetAssetKind() => PropertyKind.Text;

    /// <summary>
    /// The text form of the program type is used as the message code, so each program type maps to
    /// its own description.
    /// </summary>
    public override string GetDescription() => MessageCatalog.FromCode(ValidationState.GetProgramType().ToString()).Translate();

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

    public override bool IsRequired(UploadPluginBase settings){
        return settings.GetUploadState().GetDocuments().Count > 0;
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

            // A file with no matching document gets a null label through the null-conditional
            // read, after the miss is passed to Logger.IsNullArgument together with the file's
            // NativeCadName.
            var section = settings.GetUploadState().FindDocumentByGuid(f.NativeFileGuid);
            Logger.IsNullArgument(section, ResourceStrings.LookupString(-337315838) + f.NativeCadName);
            p.TextValue = section?.Label;
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase Settings, PluginWeb_File file, PluginWeb_Property property, object v, ref string error)
    {
        // CheckEditable returns false for every file, so every call ends here with the error that
        // names NativeCadName and returns false.
        if (!CheckEditable(Settings, file, out _))
        {
            error = ResourceStrings.LookupString(-337330567) + file.NativeCadName + ResourceStrings.LookupString(-337315668);
            return false;
        }
        property.TextValue = Convert.ToString(v);
        return true;
    }

    public override string GetFileValue(PluginWeb_File file)
    {

        var p = FindPropertyFor(file);
        if (p != null)
        {
            return p.TextValue;
        }

        // Unlike the box version handler, a missing property gives an empty string rather than
        // null, and nothing is logged.
        return string.Empty;
    }

    public override bool CanProcess(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        return true;
    }
}
