/*
 * Adapts a TimedCadProgram to the IPluginWebApi interface. Every public method forwards to one
 * inner service instance, converting its arguments into the inner service's types with static
 * mappers and converting the result back. Lists are mapped element by element with ConvertAll,
 * which keeps their order and length, except in GetModelReferences, which drops null results. Most
 * operations come as a blocking call and an async call that usually reach the matching inner
 * operation under a different public name. Async results are mapped in ContinueWith continuations,
 * and the class holds no state besides the inner service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Client.Shared.Models;

public class ViewDataService : IPluginWebApi {
    /// <summary>
    /// Created once by the constructor and used by every method; the class keeps no other state.
    /// </summary>
    private readonly TimedCadProgram _internalService;

    /// <summary>
    /// The plugin-side CadProgram value is translated to the inner program type before
    /// construction, and a null requestTimeout is passed through unchanged, leaving the timeout
    /// choice to TimedCadProgram.
    /// </summary>
    public ViewDataService(string stampOrUrl, CadProgram stampType, string version, TimeSpan? requestTimeout = null) {
        _internalService = new TimedCadProgram(stampOrUrl, CadProgramMapping.ToCadProgramType(stampType), version, requestTimeout);
    }

    /// <summary>
    /// A null levelInfosArg stays null through the ?. operator and is handed to the inner service
    /// as null, while a non-null list is converted item by item; the returned levels are then
    /// mapped in the same order.
    /// </summary>
    public List<DrawingStyle> GetFilteredFiles(long configurationId, List<ItemData> levelInfosArg) {
        return _internalService.GetViewLevels(configurationId,
                levelInfosArg?.ConvertAll(LevelInfoMapper.ToLevelInfo))
            .ConvertAll(ViewLevelExtensions.ToDrawingStyle);
    }

    public List<TimeRange> GetProjectUsers(long configurationId) {
        return _internalService.GetViewBuildings(configurationId).ConvertAll(ViewBuildingMapper.ToBuildingModel);
    }

    public List<TimeRange> GetProjectFiles(long configurationId, string resourceId) {
        return _internalService.GetViewBuildingsByFilter(configurationId, resourceId).ConvertAll(ViewBuildingMapper.ToBuildingModel);
    }

    /// <summary>
    /// Allocation here is by name: cadResourceId and resourceIds go to AllocateModelsByName, and
    /// the single allocation result is mapped to a CommentBundle.
    /// </summary>
    public CommentBundle CreateFolder(string cadResourceId, List<string> resourceIds, string version, long configurationId,
        bool deleteInactiveRelations) {
        return AllocationMapper.ToAllocationResult(
            _internalService.AllocateModelsByName(cadResourceId, resourceIds, version, configurationId, deleteInactiveRelations));
    }

    public DocumentRecord GetFolder(long configurationId, string resourceId) {
        return BuildingModelMapper2.ToDocumentRecord(_internalService.GetViewBuildingModel(configurationId, resourceId));
    }

    public List<DocumentRecord> GetFolders(long configurationId, string resourceId) {
        return _internalService.GetViewBuildingModels(configurationId, resourceId).ConvertAll(BuildingModelMapper2.ToDocumentRecord);
    }

    /// <summary>
    /// Any entry the converter maps to null is dropped, so the returned list can be shorter than
    /// the list the service reported, and FindAll builds a new list rather than editing volumes.
    /// </summary>
    public List<ModelReference> GetModelReferences(long modelId) {
        var volumes = _internalService.GetBoundingVolumesForModel(modelId).ConvertAll(BoundingVolumeExtensions.ToBoundingVolume);
        // Remove nulls
        return volumes.FindAll(it => it != null);
    }

    /// <summary>
    /// Capture type and bounds are converted to the inner element and bounding-box types before the
    /// capture is added; nothing is returned.
    /// </summary>
    public void RegisterUpload(string cadResourceId, long configurationId, string comments, CaptureType captureType, DateTime timestamp,
        Bounds3D bounds) {
        _internalService.AddViewCapture(cadResourceId, configurationId, comments, CaptureElementExtensions.ToCaptureElementType(captureType), timestamp, AabbExtensions.ToBoundingBox(bounds));
    }

    public FileRecord GetFileRecord(long configurationId, string resourceId) {
        return ViewCaptureExtensions.ToCaptureGroup(_internalService.GetViewCaptureGroup(configurationId, resourceId));
    }

    public List<FileRecord> GetFileRecords(long configurationId) {
        return _internalService.GetViewCaptureGroups(configurationId).ConvertAll(ViewCaptureExtensions.ToCaptureGroup);
    }

    /// <summary>
    /// resourceId defaults to null and is passed through as is, so callers may omit it.
    /// </summary>
    public ModelCollections GetProjectDetails(long configurationId, string resourceId = null) {
        return LevelMappingMapper.ToModelCollections(_internalService.GetLevelMapping(configurationId, resourceId));
    }

    public void DeleteProject(string resourceId) {
        _internalService.DeleteApiSession(resourceId);
    }

    public List<ProjectGroup> GetAllProjects() {
        return _internalService.GetViewSites().ConvertAll(SiteMapper.ToProjectGroup);
    }

    public ViewSettings GetProjectSummary(long configurationId, long? siteId) {
        return SiteRestrictionMapper.ToSiteLimits(_internalService.GetSiteRestrictions(configurationId, siteId));
    }

    /// <summary>
    /// Uploads a 2D model with the given incrementVersion; UpdateFolderSettings below uploads a 3D
    /// one, and both map the upload result to a TimeInterval.
    /// </summary>
    public TimeInterval UpdateFolder(long configurationId, ItemMetadata metadata, string incrementVersion) {
        return UploadResultExtensions.ToUploadModel(
            _internalService.UploadBuildingModel2d(configurationId, UploadMapping.ToBuildingModel2dUpload(metadata), incrementVersion));
    }

    public TimeInterval UpdateFolderSettings(long configurationId, DisplayOptions2 sharedSettings) {
        return UploadResultExtensions.ToUploadModel(
            _internalService.UploadBuildingModel3d(configurationId, BuildingModelUploadMapper.ToBuildingModelUpload(sharedSettings)));
    }

    /// <summary>
    /// The RowIndex is reduced to its int index here, while GetNamesAsync takes that int directly.
    /// </summary>
    public List<string> GetRowValues(long configurationId, RowIndex cadProgramType) {
        return _internalService.GetModelExternalIds(configurationId, cadProgramType.GetIndex());
    }

    /// <summary>
    /// The async methods map results in a ContinueWith continuation, which runs whether the inner
    /// task succeeds or not. If the inner task faulted or was cancelled, reading task.Result
    /// throws, so the returned task faults with an AggregateException wrapping the original error.
    /// </summary>
    public Task<List<DrawingStyle>> GetLevelsAsync(long configurationId, List<ItemData> levelInfosArg) {
        return _internalService.GetViewLevelsAsync(configurationId, levelInfosArg?.ConvertAll(LevelInfoMapper.ToLevelInfo))
            .ContinueWith(task => task.Result.ConvertAll(ViewLevelExtensions.ToDrawingStyle));
    }

    public Task<List<TimeRange>> GetBuildingsAsync(long configurationId) {
        return _internalService.GetViewBuildingsAsync(configurationId)
            .ContinueWith(task => task.Result.ConvertAll(ViewBuildingMapper.ToBuildingModel));
    }

    public Task<List<TimeRange>> GetBuildingsByNameAsync(long configurationId, string resourceId) {
        return _internalService.GetViewBuildingsByFilterAsync(configurationId, resourceId)
            .ContinueWith(task => task.Result.ConvertAll(ViewBuildingMapper.ToBuildingModel));
    }

    /// <summary>
    /// Unlike CreateFolder, this path calls AllocateModelsByListAsync, which takes no
    /// cadResourceId.
    /// </summary>
    public Task<CommentBundle> AllocateModelAsync(CadProgram cadProgram, List<string> resourceIds, string version, long configurationId,
        bool deleteInactiveRelations) {
        return _internalService.AllocateModelsByListAsync(resourceIds, version, configurationId, deleteInactiveRelations)
            .ContinueWith(task => AllocationMapper.ToAllocationResult(task.Result));
    }

    public Task<DocumentRecord> GetBuildingModelAsync(long configurationId, string resourceId) {
        return _internalService.GetViewBuildingModelAsync(configurationId, resourceId)
            .ContinueWith(task => BuildingModelMapper2.ToDocumentRecord(task.Result));
    }

    public Task<List<DocumentRecord>> GetBuildingModelsAsync(long configurationId, string resourceId) {
        return _internalService.GetViewBuildingModelsAsync(configurationId, resourceId)
            .ContinueWith(task => task.Result.ConvertAll(BuildingModelMapper2.ToDocumentRecord));
    }

    /// <summary>
    /// The inner task is returned as is with no continuation, so its errors reach the caller
    /// without extra wrapping.
    /// </summary>
    public Task SaveCaptureAsync(string cadResourceId, long configurationId, string comments, CaptureType captureType, DateTime timestamp,
        Bounds3D bounds) {
        return _internalService.AddViewCaptureAsync(cadResourceId, configurationId, comments, CaptureElementExtensions.ToCaptureElementType(captureType), timestamp, AabbExtensions.ToBoundingBox(bounds));
    }

    public Task<FileRecord> GetCaptureGroupAsync(long configurationId, string resourceId) {
        return _internalService.GetViewCaptureGroupAsync(configurationId, resourceId)
            .ContinueWith(task => ViewCaptureExtensions.ToCaptureGroup(task.Result));
    }

    public Task<List<FileRecord>> GetCaptureGroupsAsync(long configurationId) {
        return _internalService.GetViewCaptureGroupsAsync(configurationId)
            .ContinueWith(task => task.Result.ConvertAll(ViewCaptureExtensions.ToCaptureGroup));
    }

    public Task<ModelCollections> GetLevelMappingAsync(long configurationId, string resourceId) {
        return _internalService.GetLevelMappingAsync(configurationId, resourceId)
            .ContinueWith(task => LevelMappingMapper.ToModelCollections(task.Result));
    }

    /// <summary>
    /// Same call as DeleteProject, but the inner task is returned directly, so awaiting it surfaces
    /// the original error.
    /// </summary>
    public Task RemoveEntryAsync(string resourceId) {
        return _internalService.DeleteApiSessionAsync(resourceId);
    }

    public Task<List<ProjectGroup>> GetSitesAsync() {
        return _internalService.GetViewSitesAsync()
            .ContinueWith(task => task.Result.ConvertAll(SiteMapper.ToProjectGroup));
    }

    public Task<ViewSettings> GetSiteRestrictionsAsync(long configurationId, long? siteId) {
        return _internalService.GetSiteRestrictionsAsync(configurationId, siteId)
            .ContinueWith(task => SiteRestrictionMapper.ToSiteLimits(task.Result));
    }

    public Task<TimeInterval> UploadPluginFileAsync(long configurationId, DisplayOptions2 sharedSettings) {
        return _internalService.UploadBuildingModel3dAsync(configurationId, BuildingModelUploadMapper.ToBuildingModelUpload(sharedSettings))
            .ContinueWith(task => UploadResultExtensions.ToUploadModel(task.Result));
    }

    /// <summary>
    /// Returns the inner task unchanged, since the ids need no mapping.
    /// </summary>
    public Task<List<string>> GetNamesAsync(long configurationId, int cadProgramType) {
        return _internalService.GetModelExternalIdsAsync(configurationId, cadProgramType);
    }
}
