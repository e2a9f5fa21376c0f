/*
 * Links each model's unlinked upload items, IFC files and sheets, to building-model revisions in
 * one box. SyncAssignments gathers items per model and passes them to UploadParts, which asks the
 * project API for a task. GetObjectsFromModelLinks then sets building model ids and removes each
 * matched item from the shared list. Success depends on that list ending up empty.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class BoxUploadCoordinator {
    private readonly IProjectApi _projectApi;
    private readonly CadProgram _program;
    private readonly IDataQueryService _dataQueryService;
    private readonly long _boxId;

    public BoxUploadCoordinator(IProjectApi projectApi, CadProgram program, IDataQueryService dataQueryService, long id) {
        _projectApi = projectApi;
        _program = program;
        _dataQueryService = dataQueryService;
        _boxId = id;
    }

    /// <summary>
    /// Returns false at the first model whose upload fails, or on any caught exception, including
    /// ModelLinkException from link matching. Models with no unlinked items are skipped with a
    /// warning.
    /// </summary>
    public bool SyncAssignments(UploadSession session) {
        try {
            foreach(ModelUploadData model in session.Items) {
                List<FileUploadItem> modelObjects = new List<FileUploadItem>();
                // A building model id of 0 marks an item not yet linked, so items already linked
                // are left out.
                List<IfcFileEntry> files = session.Results.Files.Where(f => f.GetNativeGuid() == model.Guid && f.GetBuildingModelId() == 0L).ToList();
                List<SheetFileModel> sheets = session.Scene.Sheets.Where(s => s.SourceModelGuid == model.Guid && s.GetBuildingModelId() == 0L).ToList();
                modelObjects.AddRange(files);
                modelObjects.AddRange(sheets);

                if(!modelObjects.Any()) {
                    Logger.LogWarning(StringPool.GetString(744385699) + model?.Name + StringPool.GetString(744402853), null);
                    continue;
                }

                if(!UploadParts(modelObjects, model.Guid, false))
                    return false;
            }

            return true;
        } catch(Exception ex) {
            Logger.LogFatal(StringPool.GetString(744385776), ex);
            return false;
        }
    }

    private bool UploadParts(List<FileUploadItem> parts, string modelGuid, bool mimicMode) {
        // Each item's ExternalId is overwritten with the hashed id, which link matching later
        // compares against link authors.
        List<string> partIds = parts.Select(p => {
            string id = HashHelper.HashIfNeeded(p.GetNativeGuid(), modelGuid, null);
            p.ExternalId = id;
            return id;
        }).ToList();
        // The item whose native guid equals the model guid stands for the model itself and is sent
        // separately from partIds. If no such item exists, modelId stays null.
        string modelId = parts.FirstOrDefault(p => p.GetNativeGuid() == modelGuid)?.ExternalId;
        if(modelId != null)
            partIds.Remove(modelId);
        ItemListHolder modelInfo = _projectApi.CreateTask(modelId, partIds, modelGuid, _boxId, mimicMode);
        GetObjectsFromModelLinks(ref parts, mimicMode, modelInfo);

        // Pending attachments must resolve before the empty check, because linking them removes
        // further items from parts.
        if(!EnumUtils.IsEmptyOrNull(modelInfo.GetSecondList()) && !ResolvePendingAttachments(parts, modelInfo.GetSecondList(), modelGuid))
            return false;

        if(!parts.Any()) {
            Logger.LogWarning(StringPool.GetString(744385840), null);
            return true;
        }

        if(modelInfo.GetThirdList() != null) {
            // A non-null third list must be non-empty and match the remaining count, for example 3
            // entries for 3 leftover items.
            if(!modelInfo.GetThirdList().Any() || modelInfo.GetThirdList().Count != parts.Count) {
                Logger.LogFatal(StringPool.GetString(744385868), null);
                return false;
            }
        }

        // Items still unmatched get one more pass with mimicMode true. If that pass also leaves
        // items, it logs and returns false.
        if(!mimicMode)
            return UploadParts(parts, modelGuid, true);

        Logger.LogFatal(StringPool.GetString(744385980), null);
        return false;
    }

    private bool ResolvePendingAttachments(List<FileUploadItem> parts, List<Attachment> attachments, string modelGuid) {
        // Values from GetSize serve as the ids sent to the query.
        List<long> attachmentIds = attachments.Select(a => a.GetSize()).ToList();
        OutcomeKind outcome = _dataQueryService.QueryByIds(attachmentIds);
        if(outcome != OutcomeKind.Success) {
            Logger.LogFatal(StringPool.GetString(744385039), null);
            return false;
        }
        Logger.LogInfo(StringPool.GetString(744386044), null);

        string modelId = parts.FirstOrDefault(p => p.GetNativeGuid() == modelGuid)?.ExternalId;
        List<string> labels = attachments.Where(a => a.GetLabel() != modelId).Select(a => a.GetLabel()).ToList();
        ItemListHolder exportedLinks = _projectApi.CreateTask(modelId, labels, modelGuid, _boxId, false);
        // The check runs only when the first list is present, and it compares against all
        // attachments, including one whose label equals modelId.
        if(exportedLinks?.GetFirstList() != null && exportedLinks.GetFirstList().Count != attachments.Count) {
            Logger.LogFatal(StringPool.GetString(744385100), null);
            return false;
        }

        GetObjectsFromModelLinks(ref parts, false, exportedLinks);
        return true;
    }

    /// <summary>
    /// Matched items are removed from the caller's list, so only unmatched ones remain afterwards.
    /// With isFinal, each link takes the current first item, so two links consume the first two in
    /// order. Otherwise the item whose ExternalId equals the link author is used, and a miss
    /// throws.
    /// </summary>
    private static void GetObjectsFromModelLinks(ref List<FileUploadItem> items, bool isFinal, ItemListHolder links) {
        if(EnumUtils.IsEmptyOrNull(links.GetFirstList())) {
            return;
        }
        foreach(RevisionInfo modelLink in links.GetFirstList()) {
            FileUploadItem partOrAssembly = isFinal ? items[0] : items.FirstOrDefault(p => p.ExternalId == modelLink?.GetAuthor());
            if(partOrAssembly == null) {
                Logger.LogFatal(StringPool.GetString(744385173) + modelLink.GetAuthor() + StringPool.GetString(744385240), null);
                throw new ModelLinkException(StringPool.GetString(744385263));
            }

            partOrAssembly.ExternalId = modelLink.GetAuthor();
            partOrAssembly.SetBuildingModelId(modelLink.GetRevision());
            items.Remove(partOrAssembly);
        }
    }
}
