/*
 * Adapts one TimeoutCadCommand client to the IProjectApi interface used by the rest of the
 * application. Each member converts its application-side arguments with a static mapper, calls the
 * matching client method and maps the reply back. Apart from the client built in the constructor,
 * it holds no state. Synchronous members return mapped results directly, and asynchronous ones
 * attach the mapping to the client's task with ContinueWith. Lists are mapped with
 * List.ConvertAll, which keeps the count and order of the client's reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Client.Shared.Models;

/// <summary>Обёртка над TimeoutCadCommand, реализующая IProjectApi: вызывает сервис и переводит ответы в типы приложения.</summary>
public class ViewDataService : IProjectApi
{
    /// <summary>
    /// Created once in the constructor and shared by every call. It carries the base URL, program,
    /// token and timeout, so none of these are passed with each request.
    /// </summary>
    private readonly TimeoutCadCommand origin;

    /// <summary>
    /// The CadProgram value is converted to the client's enum here. requestTimeout is forwarded
    /// unchanged, including when it is null.
    /// </summary>
    public ViewDataService(string baseUrl, CadProgram program, string apiToken, TimeSpan? requestTimeout = null)
    {
        origin = new TimeoutCadCommand(baseUrl, CadProgramExtensions.ToCadProgramEnum(program), apiToken, requestTimeout);
    }

    public List<ServerEntry> ResolveLinks(long viewId, List<LayerInfo> exclude)
    {
        // A null exclusion list stays null rather than becoming an empty list. Otherwise each
        // entry is mapped in order, so three layers give three level infos.
        var excludeInfos = exclude != null ? exclude.ConvertAll(LevelInfoMapper.ToLevelInfo) : null;
        return origin.SearchLevels(viewId, excludeInfos).ConvertAll(ViewLevelMapper.ToLevelInfo);
    }

    public List<Metadata> ListVersions(long viewId)
    {
        return origin.GetViewBuilding(viewId).ConvertAll(ViewBuildingMapper.ToBuildingView);
    }

    public List<Metadata> ListVersionsByName(long viewId, string search)
    {
        return origin.SearchBuildingModels(viewId, search).ConvertAll(ViewBuildingMapper.ToBuildingView);
    }

    /// <summary>
    /// The token is passed through as a plain string, unlike ListFileNames, which reads it from a
    /// Token object.
    /// </summary>
    public ItemListHolder CreateTask(string token, List<string> newFiles, string formMetadataJson, long viewId, bool isXml)
    {
        return ModelAllocationMapper.ToItemListHolder(origin.AllocateModel(token, newFiles, formMetadataJson, viewId, isXml));
    }

    public ExportRecord2 GetComment(long projectId, string modelFileName)
    {
        return BuildingModelMapper.ToExportRecord(origin.GetBuildingModel(projectId, modelFileName));
    }

    public List<ExportRecord2> ListComments(long projectId, string complexName)
    {
        return origin.GetBuildingModels(projectId, complexName).ConvertAll(BuildingModelMapper.ToExportRecord);
    }

    public List<BoundingVolume> ListSheets(long viewId)
    {
        // Mapping may yield null for some volumes, and the next line drops those. The result can
        // therefore be shorter than the client's reply: five volumes with one unmappable give four
        // entries.
        var volumes = origin.GetBoundingVolumes(viewId).ConvertAll(BoundingVolumeExtensions.ToBoundingVolumeModel);
        return volumes.Where(v => v != null).ToList();
    }

    /// <summary>
    /// Blocking upload. The capture data and options are converted to client types as arguments, so
    /// a mapper exception is thrown before SendFile is entered.
    /// </summary>
    public void SaveCapture(string filePath, long viewId, string formMetadataJson, CaptureData captureData, DateTime modelLastUpdated, CaptureOptions captureOptions)
    {
        origin.SendFile(filePath, viewId, formMetadataJson, CaptureElementExtensions.ToCaptureElementType(captureData), modelLastUpdated, CaptureOptionsMapper.ToCaptureOptions(captureOptions));
    }

    public IdentifiedItem2 GetCaptureGroup(long viewId, string folderPath)
    {
        return ViewCaptureMapping.ToCaptureInfo(origin.GetViewCaptureGroup(viewId, folderPath));
    }

    public List<IdentifiedItem2> ListIssues(long viewId)
    {
        return origin.GetViewCaptureGroups(viewId).ConvertAll(ViewCaptureMapping.ToCaptureInfo);
    }

    /// <summary>
    /// modelLevelName defaults to null and is forwarded as is, and the single reply is mapped to
    /// ItemLists.
    /// </summary>
    public ItemLists GetFolder(long viewId, string modelLevelName = null)
    {
        return LevelMappingExtensions.ToViewModel(origin.GetMappingLevel(viewId, modelLevelName));
    }

    public void RemoveSite(string uploadKey)
    {
        // Forwards the upload key to NotifyJobFinished. The service returns nothing to map.
        origin.NotifyJobFinished(uploadKey);
    }

    public List<ProjectSummary> ListProjects()
    {
        return origin.GetProjects().ConvertAll(ViewSiteMapper.ToSiteInfo);
    }

    public ChunkInfo GetRevision(long viewId, long? viewFileId)
    {
        // viewFileId may be null and is forwarded unchanged, and the single reply is mapped to
        // ChunkInfo.
        return SiteRestrictionMapper.ToChunkInfo(origin.GetSiteRestrictions(viewId, viewFileId));
    }

    public BuildingModel SaveBuildingModel2d(long viewId, ViewOptions viewOptions, string modelFileName)
    {
        return UploadResultExtensions.ToBuildingModel(origin.SetBuildingModel2d(viewId, BuildingModel2dMapper.ToBuildingModel2d(viewOptions), modelFileName));
    }

    public BuildingModel UploadPlugin(long viewId, ViewState viewState)
    {
        return UploadResultExtensions.ToBuildingModel(origin.UploadPlugin(viewId, BuildingModelUploadMapper.ToBuildingModelUpload(viewState)));
    }

    public List<string> ListFileNames(long viewId, Token token)
    {
        // GetToken is called on token, so token must be non-null. The client's list of names is
        // returned without any mapping.
        return origin.GetFileNames(viewId, token.GetToken());
    }

    public Task<List<ServerEntry>> GetLevelsAsync(long viewId, List<LayerInfo> exclude)
    {
        var excludeInfos = exclude != null ? exclude.ConvertAll(LevelInfoMapper.ToLevelInfo) : null;
        // ContinueWith runs the mapping even when the client task faulted or was cancelled. In
        // that case reading t.Result throws an AggregateException, so the returned task faults
        // with that exception wrapped again instead of ending as cancelled. The same holds for
        // every ContinueWith below.
        return origin.SearchLevelsAsync(viewId, excludeInfos)
            .ContinueWith(t => t.Result.ConvertAll(ViewLevelMapper.ToLevelInfo));
    }

    public Task<List<Metadata>> GetBuildingsAsync(long viewId)
    {
        return origin.GetViewBuildingAsync(viewId)
            .ContinueWith(t => t.Result.ConvertAll(ViewBuildingMapper.ToBuildingView));
    }

    public Task<List<Metadata>> GetBuildingsFilteredAsync(long viewId, string search)
    {
        return origin.SearchBuildingModelsAsync(viewId, search)
            .ContinueWith(t => t.Result.ConvertAll(ViewBuildingMapper.ToBuildingView));
    }

    public Task<ItemListHolder> AllocateModelAsync(CadProgram program, List<string> newFiles, string formMetadataJson, long viewId, bool isXml)
    {
        // The reply is mapped by the same ModelAllocationMapper.ToItemListHolder as in CreateTask,
        // so both paths yield the same shape.
        return origin.AllocateModelAsync(newFiles, formMetadataJson, viewId, isXml)
            .ContinueWith(t => ModelAllocationMapper.ToItemListHolder(t.Result));
    }

    public Task<ExportRecord2> GetBuildingModelAsync(long projectId, string modelFileName)
    {
        return origin.GetBuildingModelAsync(projectId, modelFileName)
            .ContinueWith(t => BuildingModelMapper.ToExportRecord(t.Result));
    }

    public Task<List<ExportRecord2>> GetBuildingModelsAsync(long projectId, string complexName)
    {
        return origin.GetBuildingModelsAsync(projectId, complexName)
            .ContinueWith(t => t.Result.ConvertAll(BuildingModelMapper.ToExportRecord));
    }

    public Task SaveCaptureAsync(string filePath, long viewId, string formMetadataJson, CaptureData captureData, DateTime modelLastUpdated, CaptureOptions captureOptions)
    {
        // The client's task is returned directly, so callers see its exceptions and cancellation
        // without extra wrapping. The same holds for RemoveSiteAsync and GetItemNamesAsync.
        return origin.SendFileAsync(filePath, viewId, formMetadataJson, CaptureElementExtensions.ToCaptureElementType(captureData), modelLastUpdated, CaptureOptionsMapper.ToCaptureOptions(captureOptions));
    }

    public Task<IdentifiedItem2> GetCaptureGroupAsync(long viewId, string folderPath)
    {
        return origin.GetViewCaptureGroupAsync(viewId, folderPath)
            .ContinueWith(t => ViewCaptureMapping.ToCaptureInfo(t.Result));
    }

    public Task<List<IdentifiedItem2>> GetCaptureGroupsAsync(long viewId)
    {
        return origin.GetViewCaptureGroupsAsync(viewId)
            .ContinueWith(t => t.Result.ConvertAll(ViewCaptureMapping.ToCaptureInfo));
    }

    public Task<ItemLists> GetLevelMappingAsync(long viewId, string modelLevelName)
    {
        return origin.GetMappingLevelAsync(viewId, modelLevelName)
            .ContinueWith(t => LevelMappingExtensions.ToViewModel(t.Result));
    }

    public Task RemoveSiteAsync(string uploadKey)
    {
        return origin.NotifyJobFinishedAsync(uploadKey);
    }

    public Task<List<ProjectSummary>> GetSitesAsync()
    {
        return origin.GetProjectsAsync()
            .ContinueWith(t => t.Result.ConvertAll(ViewSiteMapper.ToSiteInfo));
    }

    public Task<ChunkInfo> GetSiteRestrictionsAsync(long viewId, long? viewFileId)
    {
        return origin.GetSiteRestrictionsAsync(viewId, viewFileId)
            .ContinueWith(t => SiteRestrictionMapper.ToChunkInfo(t.Result));
    }

    public Task<BuildingModel> UploadPluginAsync(long viewId, ViewState viewState)
    {
        // The view state is converted before the upload starts, so a mapper exception is thrown
        // synchronously rather than through the returned task.
        return origin.UploadPluginAsync(viewId, BuildingModelUploadMapper.ToBuildingModelUpload(viewState))
            .ContinueWith(t => UploadResultExtensions.ToBuildingModel(t.Result));
    }

    public Task<List<string>> GetItemNamesAsync(long viewId, int previewLimit)
    {
        // previewLimit is passed through unchanged, and the client's list is returned as is with
        // no mapping step.
        return origin.GetPreviewListAsync(viewId, previewLimit);
    }
}
