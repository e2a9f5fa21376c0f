/*
 * Supplies a date-typed file property for model, IFC, drawing and view assets, filled from each
 * file's last-upload string. ProcessFiles looks up each file's property through FindPropertyFor
 * and stores the parsed date twice: as a DateTime and as invariant-culture text. GetFileValue
 * reads the DateTime back as a string. CheckEditable reports every file as not editable, so
 * ValidateFileProperty sets an error and returns false for any input.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class LastUploadDateProvider : FilePropertyHandler
{
    public override string GetDisplayName() => MessageCatalog.UploadDate.GetText();

    public override LongId GetPropertyDefinitionId() => (LongId)(-989L);

    public override List<ViewKind> GetAssetTypes() => new List<ViewKind> { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing, ViewKind.View };

    public override int GetPriority() => 175;

    public override int ExpectedSmallestAmbit() => 4;

    public override bool SupportsEditing() => true;

    public override PropertyKind GetAssetKind() => PropertyKind.Date;

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var pw_Property = new PluginWeb_Property()
        {
            PropertyName = GetDisplayName(),

            RequiredForAssetTypes = GetAssetTypes(),

            PropertyDefinitionMasterID = GetPropertyDefinitionId(),

            PropertyType = GetAssetKind(),

            TextValue = null,

            DropdownValue = null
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
        return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> folderTree, PluginWeb_File file)
    { return false; }

    public override void ProcessFiles(UploadPluginBase model, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            var pw_Property = FindPropertyFor(file);

            // Files without this property are skipped and keep no date.
            if (pw_Property == null) continue;

            try
            {
                // TryParse uses the current culture; a null or unparseable LastUpload leaves the
                // property unchanged rather than throwing.
                if (DateTime.TryParse(file.LastUpload, out var dateTimeValue))
                {
                    pw_Property.DateTimeValue = dateTimeValue;

                    // Invariant culture keeps the stored text independent of the server's regional
                    // settings.
                    pw_Property.TextValue = dateTimeValue.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337315285) + file.FileName, ex);
            }
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase model, PluginWeb_File file, PluginWeb_Property pw_Property, object value, ref string error)
    {
        // Because CheckEditable returns false here, the error branch below runs on every call and
        // the edited value is never applied.
        var isValid = CheckEditable(model, file, out var checkError);

        if (!isValid)
        {
            error = ResourceStrings.LookupString(-337330567) + file.NativeCadName + ResourceStrings.LookupString(-337315209);

            return false;
        }

        return true;
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        var mpw_Property = FindPropertyFor(file);

        if (mpw_Property != null)
        {
            var uploadDate = mpw_Property.DateTimeValue;

            // The interpolation formats with the current culture, so this string can differ from
            // the invariant TextValue written in ProcessFiles.
            if (uploadDate != null) return $"{uploadDate}";
        }
        return null;
    }

    public override bool CanProcess(UploadPluginBase model, List<PluginWeb_File> fileInfo)
    { return true; }
}
