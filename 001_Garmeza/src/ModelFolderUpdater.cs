/*
 * Pushes each record's not-yet-assigned IFC and drawing files to the web API as one folder per
 * record. Each item's GUID is hashed into a code, and CreateFolder is called with those codes.
 * ApplyReferences then copies the returned codes and sizes onto the matching items and removes
 * them from the working list. Returned attachments go to the payload builder and are registered
 * through a second CreateFolder call. If items remain, one retry runs; leftovers after that retry
 * mean failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using FluentValidation;

internal sealed class CadProgramImporter
{
    private readonly IPluginWebApi _webApi;
    private readonly CadProgram _cadType;
    private readonly IPayloadBuilder _payloadBuilder;
    private readonly long _projectId;

    public CadProgramImporter(
        IPluginWebApi webApi,
        CadProgram cadType,
        IPayloadBuilder payloadBuilder,
        long projectId)
    {
        _webApi = webApi;
        _cadType = cadType;
        _payloadBuilder = payloadBuilder;
        _projectId = projectId;
    }

    public bool ImportProgramFiles(PluginDocument document)
    {
        try
        {
            // Records are handled in order, and a failure stops the loop, so records handled
            // before it keep their results.
            foreach (var model in document.Records)
            {
                var items = new List<ComponentInfo>();
                // Only files whose model ID is 0 and whose GUID matches the record are taken.
                List<IfcUploadFile> ifcFiles = document.FileSet.Items
                    .Where(w => w.GetGuid() == model.Guid && w.GetModelId() == 0)
                    .ToList();
                List<WebFileRecord> drawingFiles = document.DisciplineSet.Entries
                    .Where(x => x.SourceModelGuid == model.Guid && x.GetModelId() == 0)
                    .ToList();
                items.AddRange(ifcFiles);
                items.AddRange(drawingFiles);

                // A record with no such files is logged and skipped; it does not count as a
                // failure.
                if (!items.Any())
                {
                    Logger.LogInfo("The current model " + model?.Name + " did not contain any files", null);
                    continue;
                }

                if (!UpdateModelFolderFiles(items, model.Guid, false))
                {
                    return false;
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            Logger.LogError("Error during 'update model' call", ex);
            return false;
        }
    }

    /// <summary>
    /// Mutates items: every Code is overwritten, and each item matched to a returned reference is
    /// removed from the list.
    /// </summary>
    private bool UpdateModelFolderFiles(List<ComponentInfo> items, string folderGuid, bool isRetry)
    {
        List<string> codes = items
            .Select(item =>
            {
                // The code is stored on the item so that ApplyReferences can match references
                // returned by the API.
                string code = HashHelper2.HashIfNeeded(item.GetGuid(), folderGuid, null);
                item.Code = code;
                return code;
            })
            .ToList();

        // The item whose GUID equals the folder GUID stands for the folder itself, so its code
        // goes in the folder argument and its first occurrence is dropped from the child codes.
        string folderCode = items.FirstOrDefault(x => x.GetGuid() == folderGuid)?.Code;
        if (folderCode != null)
        {
            codes.Remove(folderCode);
        }

        CommentBundle bundle = _webApi.CreateFolder(folderCode, codes, folderGuid, _projectId, isRetry);
        // On a retry, every returned reference is applied to whichever item is first in the list.
        ApplyReferences(ref items, isRetry, bundle);

        if (!EnumHelpers.IsEmptyOrNullSequence(bundle.GetAttachments())
            && !ProcessAttachments(items, bundle.GetAttachments(), folderGuid))
        {
            return false;
        }

        // When every item has been matched, the folder is complete.
        if (!items.Any())
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337336814), null);
            return true;
        }

        // A non-null link list must be non-empty and exactly as long as the remaining items. For
        // example, 3 items left and 2 links gives false, with no retry.
        if (bundle.GetLinks() != null)
        {
            if (!bundle.GetLinks().Any() || bundle.GetLinks().Count != items.Count)
            {
                Logger.LogError(ResourceStrings.LookupString(-337336722), null);
                return false;
            }
        }

        // The retry reuses the already reduced list, so only the unmatched items are sent again.
        if (!isRetry)
        {
            return UpdateModelFolderFiles(items, folderGuid, true);
        }

        Logger.LogError(ResourceStrings.LookupString(-337336674), null);
        return false;
    }

    private bool ProcessAttachments(List<ComponentInfo> items, List<Record> attachments, string folderName)
    {
        // The attachment keys go to the payload builder, and any outcome other than Success
        // aborts.
        List<long> ids = attachments.Select(x => x.GetKey()).ToList();
        JobOutcome outcome = _payloadBuilder.ProcessIds(ids);
        if (outcome != JobOutcome.Success)
        {
            Logger.LogError(ResourceStrings.LookupString(-337338067), null);
            return false;
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337336610), null);

        string modelName = items.FirstOrDefault(x => x.GetGuid() == folderName)?.Code;
        // Titles equal to the folder item's code are left out of the child list.
        List<string> titles = attachments
            .Where(x => x.GetTitle() != modelName)
            .Select(x => x.GetTitle())
            .ToList();

        CommentBundle bundle = _webApi.CreateFolder(modelName, titles, folderName, _projectId, false);
        // A non-null comment list must match the attachment count, and a null bundle skips this
        // check.
        if (bundle?.GetComments() != null && bundle.GetComments().Count != attachments.Count)
        {
            Logger.LogError(ResourceStrings.LookupString(-337338002), null);
            return false;
        }

        ApplyReferences(ref items, false, bundle);
        return true;
    }

    /// <summary>
    /// An empty or null comment list leaves the items untouched.
    /// </summary>
    private static void ApplyReferences(ref List<ComponentInfo> items, bool useFirst, CommentBundle bundle)
    {
        if (EnumHelpers.IsEmptyOrNullSequence(bundle.GetComments()))
        {
            return;
        }

        foreach (Reference reference in bundle.GetComments())
        {
            ComponentInfo item = useFirst
                ? items[0]
                : items.FirstOrDefault(x => x.Code == reference?.GetCode());

            // An unmatched reference is logged and then thrown as a ValidationException, which
            // ImportProgramFiles turns into false.
            if (item == null)
            {
                Logger.LogError(
                    ResourceStrings.LookupString(-337337929) + reference.GetCode() + ResourceStrings.LookupString(-337337862),
                    null);
                throw new ValidationException(ResourceStrings.LookupString(-337337907));
            }

            item.Code = reference.GetCode();
            item.SetSize(reference.GetSize());
            items.Remove(item);
        }
    }
}
