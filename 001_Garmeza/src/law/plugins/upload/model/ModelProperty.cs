/*
 * Handles the destination folder of model, IFC, drawing and view files, both as a folder-type
 * property and in each file's BoxData. ProcessFiles decides per file whether the folder may be
 * edited. Editor users keep files with folder id -1 editable; all other files get their BoxData
 * path shown and are locked. CheckEditable and ValidateFileProperty then depend on the IsEditable
 * flag that ProcessFiles set. Validation parses a folder id, resolves its path from the upload
 * folder list and writes both into BoxData and the property. CanProcess asks the editor for
 * settings on the selected files and reports the results as messages. GetRelatedFiles passes the
 * call on to the handler with id -985.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System;
using System.Linq;

internal sealed class ModelProperty : FilePropertyHandler
{
    #region Implementation        
    public override string GetDisplayName() => MessageCatalog.ModelPropertyName.GetText();
    public override LongId GetPropertyDefinitionId() => ((LongId)(-996L));
    public override List<ViewKind> GetAssetTypes() => new List<ViewKind>
    {
        ViewKind.Model,
        ViewKind.IFC,
        ViewKind.Drawing,
        ViewKind.View,
    };
    public override int GetPriority() => 350;
    public override int ExpectedSmallestAmbit() => 3;
    public override bool SupportsEditing() => true;
    public override PropertyKind GetAssetKind() => PropertyKind.Folder;

    public override string GetDescription() => MessageCatalog.ModelPropertyDescription.GetText();

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var pluginWebProp = new PluginWeb_Property();
        pluginWebProp.PropertyName = GetDisplayName();
        pluginWebProp.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        pluginWebProp.PropertyType = GetAssetKind();
        pluginWebProp.TextValue = null;
        pluginWebProp.RequiredForAssetTypes = GetAssetTypes();
        pluginWebProp.DropdownValue = null;
        return pluginWebProp;
    }

    public override void ProcessFiles(UploadPluginBase editorPermissions, List<PluginWeb_File> fileList)
    {
        PluginWeb_File row = null;
        PluginWeb_Property wProp = null;
        foreach (var rowTemp in fileList)
        {
            row = rowTemp;
            wProp = FindPropertyFor(row);
            if (wProp == null)
            {
                continue;
            }
            // Only editors can get an editable row; for everyone else the branch is skipped and
            // the row is locked below.
            if (PluginProvider.IsUserEditor())
            {
                // A null FolderId stays null and is not equal to -1, so the row is locked and
                // shows its path. Example: FolderId -1 gives an editable row with TextValue
                // untouched, while FolderId 42 gives a locked row showing BoxData.Path.
                var folderMasterId = (long?)row.BoxData.FolderId;
                if (folderMasterId == -1L)
                {
                    wProp.IsEditable = true;
                    continue;
                }
            }
            wProp.IsEditable = false;
            wProp.TextValue = row.BoxData.Path;
        }
    }
    public override bool CheckEditable(UploadPluginBase editorPermissions, PluginWeb_File row, out string debugMessage)
    {
        debugMessage = string.Empty;
        // Non-editors are refused before the row is looked up, with a reason added to
        // debugMessage.
        if (!PluginProvider.IsUserEditor())
        {
            debugMessage += ResourceStrings.LookupString(-337313918);
            return false;
        }

        var wProp = FindPropertyFor(row);
        if (wProp == null)
        {
            return false;
        }
        // Returns the flag ProcessFiles set, so the answer is only current after ProcessFiles has
        // run for this file.
        return wProp.IsEditable;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> calbedex_folders, PluginWeb_File tekla_file)
    {
        return true;
    }
    public override bool IsRequired(UploadPluginBase editorPermissions)
    {
        return PluginProvider.IsUserEditor();
    }

    protected override bool ValidateFileProperty(UploadPluginBase editorPermissions, PluginWeb_File tFile, PluginWeb_Property property, object val, ref string resultMessage)
    {
        // A missing property row fails, and the message names the file's native CAD name.
        if (property == null)
        {
            resultMessage = ResourceStrings.LookupString(-337330567) + tFile.NativeCadName + ResourceStrings.LookupString(-337314158);
            return false;
        }
        // A locked row returns success with a note, but nothing is changed.
        if (!property.IsEditable)
        {
            resultMessage = ResourceStrings.LookupString(-337314242) + tFile.NativeCadName;
            return true;
        }
        LongId folderId;
        var valString = Convert.ToString(val);
        // A value that does not parse as a folder id fails, and the message quotes the raw value.
        if (!LongId.TryParse(valString, out folderId))
        {
            resultMessage = ResourceStrings.LookupString(-337314286) + Convert.ToString(val);
            return false;
        }
        var filePath = FolderPaths.GetFolderPath(new LongId?(folderId), editorPermissions.GetUploadState2().GetFolders());
        // An id that parses but resolves to no path among the upload folders fails with the id
        // formatted into the message.
        if (string.IsNullOrEmpty(filePath))
        {
            resultMessage = string.Format(ResourceStrings.LookupString(-337314231), folderId);
            return false;
        }
        // The file's BoxData is updated along with the property, so a later ProcessFiles run shows
        // the new path.
        tFile.BoxData.FolderId = folderId;
        tFile.BoxData.Path = filePath;
        property.TextValue = filePath;
        return true;
    }

    public override string GetFileValue(PluginWeb_File rowPluginWeb)
    {
        var pWprop = FindPropertyFor(rowPluginWeb);
        if (pWprop != null)
        {
            return pWprop.TextValue;
        }

        return string.Empty;
    }

    public override bool CanProcess(UploadPluginBase editorPermissions, List<PluginWeb_File> bulkFiles)
    {
        var updateModel = bulkFiles.Select(fi =>
        {
            var entry = new ValueHolder();
            entry.SetLabel(fi.FileName);
            // A file with no folder id is sent with size -1, the same value ProcessFiles treats as
            // an editable folder.
            entry.SetSize((long)(fi.BoxData.FolderId ?? (LongId)(-1L)));
            entry.SetCode(fi.NativeFileGuid);
            return entry;
        }).ToList();
        // Before the settings request, each file gets one warning and one error keyed by its
        // native file guid, with empty detail text.
        updateModel.ForEach(fi =>
        {
            editorPermissions.AddWarningMessage(fi.GetCode(), string.Empty, ResourceStrings.LookupString(-337314061));
            editorPermissions.AddErrorMessage(fi.GetCode(), string.Empty, ResourceStrings.LookupString(-337314061));
        });
        var editResult = editorPermissions.GetSettingsFor(updateModel.ToList());
        // A null result from the editor makes the bulk edit report failure.
        if (editResult == null)
        {
            return false;
        }
        // Entries from headers and form fields become errors, and entries from query parameters
        // become warnings, each keyed by the entry's key with its value as detail.
        if (editResult.GetHeaders() != null && editResult.GetHeaders().Any())
        {
            foreach (var cProp in editResult.GetHeaders())
            {
                editorPermissions.AddErrorMessage(cProp.Key, cProp.Value, ResourceStrings.LookupString(-337314061));
            }
        }
        if (editResult.GetFormFields() != null && editResult.GetFormFields().Any())
        {
            foreach (var dSet in editResult.GetFormFields())
            {
                editorPermissions.AddErrorMessage(dSet.Key, dSet.Value, ResourceStrings.LookupString(-337314061));
            }
        }
        if (editResult.GetQueryParams() != null && editResult.GetQueryParams().Any())
        {
            foreach (var eprop in editResult.GetQueryParams())
            {
                editorPermissions.AddWarningMessage(eprop.Key, eprop.Value, ResourceStrings.LookupString(-337314061));
            }
        }
        return true;
    }

    public override IEnumerable<PluginWeb_File> GetRelatedFiles(UploadPluginBase editorPermissions, List<PluginWeb_File> bulkedFiles)
    {
        // Returns an empty sequence when no handler has id -985 or when that handler returns null.
        return editorPermissions.GetUploadState2().FindPropertyHandler(handler => (long)handler.GetPropertyDefinitionId() == -985L)?.GetRelatedFiles(editorPermissions, bulkedFiles) ?? Enumerable.Empty<PluginWeb_File>();
    }
    #endregion

}
