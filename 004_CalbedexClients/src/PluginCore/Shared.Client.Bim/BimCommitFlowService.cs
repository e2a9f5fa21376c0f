/*
 * Adapts the plugin's internal BIM models to a generated CAD plugins web client. Each method
 * converts its arguments with a MapToCommitFlow mapper, calls the matching client operation, and
 * converts the reply back with a MapToInternal mapper. All calls share one client created in the
 * constructor, which is the only state the class holds, so no call order is needed beyond
 * construction. Synchronous methods return the mapped value directly, while the async versions
 * attach the mapping as a ContinueWith continuation on the client's task. Several interface
 * members throw NotSupportedException instead of calling the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Client.Bim.GeneratedClients;
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using Calbedex.Plugins.Core.Client.Bim.Mappers;
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;
using CaptureElementType = Calbedex.Plugins.Core.Client.Bim.Models.CaptureElementType;

namespace Calbedex.Plugins.Core.Client.Bim
{
    using Calbedex.Plugins.Core.Client.Bim.Mappers;
    /// <summary>
    /// Implements IBimService over the commit-flow client; interface members with no client
    /// counterpart throw NotSupportedException, so callers going through the interface cannot rely
    /// on every member working.
    /// </summary>
    public class BimCommitFlowService : IBimService
    {
        #region Constructors

        /// <summary>
        /// Shared by every call; it carries the auth value, program, service URL and timeout given
        /// once at construction.
        /// </summary>
        private readonly ExtendedCadPluginsClient _cadClient;

        public BimCommitFlowService(string auth, CadProgram cadProgram, string serviceUrl, TimeSpan? timeout = null)
        {
            // The CAD program is converted to the client's form once here, and a null timeout is
            // passed on as null.
            _cadClient = new ExtendedCadPluginsClient(auth, cadProgram.MapToCommitFlow(), serviceUrl, timeout);
        }

        #endregion

        #region CommitFlows

        public List<ViewLevel> AddOrUpdateLevels(int buildingId, List<LevelInfo> levels)
        {
            // Levels are converted element by element with List.ConvertAll before the request, and
            // the returned list is converted back the same way, so the result has one entry per
            // level the client returns. A null levels list throws NullReferenceException before
            // any request is made.
            return _cadClient.LevelAddOrUpdateMany(buildingId, levels.ConvertAll(LevelInfoMapper.MapToCommitFlow)).ConvertAll(ViewLevelMapper.MapToInternal);
        }

        public List<ViewBuilding> GetSiteBuildings(int siteId)
        {
            return _cadClient.BuildingGetForSite(siteId).ConvertAll(ViewBuildingMapper.MapToInternal);
        }

        public List<ViewBuilding> GetSiteBuildingsBySourceRef(int siteId, string sourceFileReferenceId)
        {
            return _cadClient.BuildingGetForSiteBySourceRef(siteId, sourceFileReferenceId).ConvertAll(ViewBuildingMapper.MapToInternal);
        }

        public ModelAllocationResult AllocateModelsForBuildingModel(CadProgram program, List<string> externalIds, string sourceFileReferenceId, int buildingTransformId, bool canRemap)
        {
            // Calls the client's BuildingModelAllocateModels2 operation and converts its single
            // result object with the static mapper.
            return ModelAllocationResultMapper.MapToInternal(_cadClient.BuildingModelAllocateModels2(externalIds, sourceFileReferenceId, buildingTransformId, canRemap));
        }

        public IBimBuildingModel GetBuildingModelFromDrawing(int siteId, string drawingExternalId)
        {
            return _cadClient.BuildingModelFromDrawing(siteId, drawingExternalId).MapToInternal();
        }

        public DrawingModelData GetModelFromDrawing(int siteId, string drawingExternalId)
        {
            // Throws on every call, so drawing model data cannot be obtained through this service.
            throw new NotSupportedException();
        }

        public List<IBimBuildingModel> GetBuildingModelForBuilding(int baseBuildingId, string sourceFileReferenceId)
        {
            return _cadClient.BuildingModelGetForBuilding(baseBuildingId, sourceFileReferenceId).ConvertAll(ViewBuildingModelMapper.MapToInternal);
        }

        public List<IBimBuildingModel> GetBuildingModels(int buildingId)
        {
            throw new NotSupportedException();
        }

        public List<BoundingVolumeForModel> GetBoundingVolumesForModels(int buildingId)
        {
            // Each volume is mapped first and null results are dropped afterwards, so the list can
            // be shorter than the client's. For example, three volumes where the mapper returns
            // null for one yield a list of two.
            return _cadClient.BoundingVolumesGetForBuilding(buildingId)
                .ConvertAll(BoundingVolumeForModelMapper.MapToInternal)
                .Where(boundingVolume => boundingVolume != null).ToList();
        }

        public ExportSettings GetExportSettings(int siteId, string documentEpisodeId, string fileName, int buildingModelId)
        {
            throw new NotSupportedException();
        }

        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? buildingModelId)
        {
            throw new NotSupportedException();
        }

        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            // Uses the static mapper form rather than an extension call; either way one status
            // object is converted.
            return BuildingStatusMapper.MapToInternal(_cadClient.BuildingStatusGet(buildingId));
        }

        public void UploadCaptureElement(string payloadGuid, int groupId, string dataDescriptor, CaptureElementType fileType, DateTime recordingTime, AppAabb aabb)
        {
            // Both the file type enum and the bounding box are converted before upload, while the
            // ids, descriptor and recording time pass through as given.
            _cadClient.CaptureElementUpload(payloadGuid, groupId, dataDescriptor, fileType.MapToCommitFlow(), recordingTime, aabb.MapToCommitFlow());
        }

        public ViewCaptureGroup AddCaptureGroup(int siteId, string name)
        {
            return _cadClient.CaptureGroupAdd(siteId, name).MapToInternal();
        }

        public List<ViewCaptureGroup> GetCaptureGroupForSite(int siteId)
        {
            return _cadClient.CaptureGroupGetForSite(siteId).ConvertAll(ViewCaptureGroupMapper.MapToInternal);
        }

        public CalbedexLevelMapping GetLevels(int buildingId, int? buildingModelId = null, string sourceFileReferenceId = null)
        {
            return _cadClient.LevelGetForBuilding(buildingId, sourceFileReferenceId).MapToInternal();
        }

        public void LogError(string message)
        {
            _cadClient.LogError(message);
        }

        public void LogTelemetry(string json)
        {
            _cadClient.LogTelemetry(json);
        }

        public List<ViewSite> GetUserSites()
        {
            return _cadClient.SiteGetForUser().ConvertAll(ViewSiteMapper.MapToInternal);
        }

        public SiteRestrictions GetSiteRestrictions(int buildingId, int? buildingModel3dId)
        {
            return _cadClient.SiteRestrictionsGet(buildingId, buildingModel3dId).MapToInternal();
        }

        public IUploadResult Upload2d(int buildingModelId, BuildingModel2dUpload model2dUpload)
        {
            return _cadClient.Upload2d(buildingModelId, model2dUpload.MapToCommitFlow()).MapToInternal();
        }

        public IUploadResult Upload3d(int buildingModelId, BuildingModel3dUpload model3dUpload)
        {
            return _cadClient.Upload3d(buildingModelId, model3dUpload.MapToCommitFlow()).MapToInternal();
        }

        public IUploadResult Upload(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> deletedFragments, int buildingId, int? buildingModelId, bool surroundings, string modelName, string originalFileName, string externalId, string proxyUrl)
        {
            // Throws on every call; Upload2d and Upload3d are the upload paths this class
            // supports.
            throw new NotSupportedException();
        }

        public BuildingModelSelection ValidateBuildingModelSelection(int siteId, int buildingId, int? buildingModelId, string revitFileId, string fileName)
        {
            throw new NotSupportedException();
        }

        public void ValidateUser()
        {
            throw new NotSupportedException();
        }

        public List<string> CreateUploadSlots(int siteId, PayloadCount payloadCount)
        {
            // Only the count is read from the PayloadCount, and the client's list of slot strings
            // is returned as is, with no mapping step.
            return _cadClient.UploadSlotCreate(siteId, payloadCount.Count);
        }

        public ResponseVersionInfo ValidateVersion(string clientVersion, CadProgram program)
        {
            // The program given here is converted on each call, separately from the one supplied
            // to the constructor.
            return _cadClient.ValidateVersion(clientVersion, program.MapToCommitFlow()).MapToInternal();
        }
        #endregion

        #region AsyncCommitFlows

        public Task<List<ViewLevel>> LevelAddOrUpdateManyAsync(int buildingId, List<LevelInfo> levels)
        {
            // The continuation reads result.Result, so if the client task faults or is cancelled,
            // that read throws. The returned task then faults with an AggregateException wrapping
            // the client's exception instead of carrying it directly. No continuation options are
            // given, so the mapping runs on the scheduler that is current when ContinueWith is
            // called.
            return _cadClient.LevelAddOrUpdateManyAsync(buildingId, levels.ConvertAll(LevelInfoMapper.MapToCommitFlow)).ContinueWith(result => result.Result.ConvertAll(ViewLevelMapper.MapToInternal));
        }

        public Task<List<ViewBuilding>> BuildingGetForSiteAsync(int siteId) {
            return _cadClient.BuildingGetForSiteAsync(siteId).ContinueWith(result => result.Result.ConvertAll(ViewBuildingMapper.MapToInternal));
        }

        public Task<List<ViewBuilding>> BuildingGetForSiteBySourceRefAsync(int siteId, string sourceFileReferenceId)
        {
            return _cadClient.BuildingGetForSiteBySourceRefAsync(siteId, sourceFileReferenceId).ContinueWith(result => result.Result.ConvertAll(ViewBuildingMapper.MapToInternal));
        }

        public Task<ModelAllocationResult> BuildingModelAllocateModelsAsync(CadProgram program, List<string> externalIds, string sourceFileReferenceId, int buildingTransformId, bool canRemap)
        {
            // Same pattern as the level update: the single allocation result is converted only
            // after the client task completes, and failures arrive wrapped in an
            // AggregateException.
            return _cadClient.BuildingModelAllocateModels2Async(externalIds, sourceFileReferenceId, buildingTransformId, canRemap).ContinueWith(result => ModelAllocationResultMapper.MapToInternal(result.Result));
        }

        public Task<IBimBuildingModel> BuildingModelFromDrawingAsync(int siteId, string drawingExternalId)
        {
            return _cadClient.BuildingModelFromDrawingAsync(siteId, drawingExternalId).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task<List<IBimBuildingModel>> BuildingModelGetForBuildingAsync(int baseBuildingId, string sourceFileReferenceId)
        {
            return _cadClient.BuildingModelGetForBuildingAsync(baseBuildingId, sourceFileReferenceId).ContinueWith(result => result.Result.ConvertAll(ViewBuildingModelMapper.MapToInternal));
        }

        public Task<BuildingStatus> BuildingStatusGetAsync(int buildingId)
        {
            return _cadClient.BuildingStatusGetAsync(buildingId).ContinueWith(result => BuildingStatusMapper.MapToInternal(result.Result));
        }

        public Task CaptureElementUploadAsync(string payloadGuid, int groupId, string dataDescriptor, CaptureElementType fileType, DateTime recordingTime, AppAabb aabb)
        {
            // Returns the client's task itself with no continuation, so its exceptions reach
            // awaiting callers unwrapped.
            return _cadClient.CaptureElementUploadAsync(payloadGuid, groupId, dataDescriptor, fileType.MapToCommitFlow(), recordingTime, aabb.MapToCommitFlow());
        }

        public Task<ViewCaptureGroup> CaptureGroupAddAsync(int siteId, string name)
        {
            return _cadClient.CaptureGroupAddAsync(siteId, name).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task<List<ViewCaptureGroup>> CaptureGroupGetForSiteAsync(int siteId)
        {
            return _cadClient.CaptureGroupGetForSiteAsync(siteId).ContinueWith(result => result.Result.ConvertAll(ViewCaptureGroupMapper.MapToInternal));
        }

        public Task<CalbedexLevelMapping> LevelGetForBuildingAsync(int buildingId, string sourceFileReferenceId)
        {
            return _cadClient.LevelGetForBuildingAsync(buildingId, sourceFileReferenceId).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task LogErrorAsync(string message)
        {
            // Passed straight through like the capture upload, since a log call has no result to
            // convert.
            return _cadClient.LogErrorAsync(message);
        }

        public Task LogTelemetryAsync(string json)
        {
            return _cadClient.LogTelemetryAsync(json);
        }

        public Task<List<ViewSite>> SiteGetForUserAsync()
        {
            return _cadClient.SiteGetForUserAsync().ContinueWith(result => result.Result.ConvertAll(ViewSiteMapper.MapToInternal));
        }

        public Task<SiteRestrictions> SiteRestrictionsGetAsync(int buildingId, int? buildingModel3dId)
        {
            return _cadClient.SiteRestrictionsGetAsync(buildingId, buildingModel3dId).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task<UploadResultCommitFlow> Upload2dAsync(int buildingModelId, BuildingModel2dUpload model2dUpload)
        {
            // The mapped result is typed as UploadResultCommitFlow here, while the synchronous
            // Upload2d exposes the same mapper's output as IUploadResult.
            return _cadClient.Upload2dAsync(buildingModelId, model2dUpload.MapToCommitFlow()).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task<UploadResultCommitFlow> Upload3dAsync(int buildingModelId, BuildingModel3dUpload model3dUpload)
        {
            return _cadClient.Upload3dAsync(buildingModelId, model3dUpload.MapToCommitFlow()).ContinueWith(result => result.Result.MapToInternal());
        }

        public Task<List<string>> UploadSlotCreateAsync(int siteId, int count)
        {
            // Takes the count as a plain int, unlike CreateUploadSlots, which reads it from a
            // PayloadCount, and returns the client's task unchanged.
            return _cadClient.UploadSlotCreateAsync(siteId, count);
        }

        public Task<ResponseVersionInfo> ValidateVersionAsync(string clientVersion, CadProgram program)
        {
            // As in the synchronous ValidateVersion, the program is converted before the request
            // and the version info is mapped back inside the continuation.
            return _cadClient.ValidateVersionAsync(clientVersion, program.MapToCommitFlow()).ContinueWith(result => result.Result.MapToInternal());
        }
        #endregion
    }
}
