/*
 * Adapts the plugin's IBimService calls onto one ExtendedCadClient. Each supported method forwards
 * its arguments, turning internal models into the client's CADClient types with MapToBimEntry
 * extensions. It then turns the response back into internal models with MapToInternal, or with a
 * mapper handed to List.ConvertAll. The class keeps no state besides the client built in the
 * constructor. Level editing, model allocation, building-model lookups by drawing or source file,
 * site buildings by source reference, and the 2d and 3d uploads throw NotSupportedException here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Bim.GeneratedClients;
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Bim.Mappers;
using ViewBuildingModel = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient.ViewBuildingModel;
using GeneratedModels = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;

namespace Calbedex.Plugins.Core.Client.Bim
{
    using Calbedex.Plugins.Core.Client.Bim.Mappers;
    public class BimEntryService : IBimService
    {
        /// <summary>
        /// Built once in the constructor and shared by every forwarding method: logging, queries,
        /// upload slots, uploads and capture calls all go through it.
        /// </summary>
        private readonly ExtendedCadClient _cadClient;

        /// <summary>
        /// The program value is converted with MapToBimEntry before the client is created; timeout
        /// stays null unless given and is handed to the client unchanged.
        /// </summary>
        public BimEntryService(string auth, CadProgram program, string serviceUrl, TimeSpan? timeout = null)
        {
            _cadClient = new ExtendedCadClient(auth, program.MapToBimEntry(), serviceUrl, timeout);
        }

        public void LogError(string message)
        {
            _cadClient.LogError(message);
        }
        public void LogTelemetry(string json)
        {
            _cadClient.LogTelemetry(json);
        }

        /// <summary>
        /// Throws NotSupportedException on every call and makes no client request, as do the other
        /// members below whose body is a single throw.
        /// </summary>
        public List<ViewLevel> AddOrUpdateLevels(int buildingId, List<LevelInfo> levels)
        { 
            throw new NotSupportedException();
        }

        public ModelAllocationResult AllocateModelsForBuildingModel(CadProgram cadProgram, List<string> externalIds, string sourceFileReferenceId, int buildingTransformId, bool canRemap)
        {
            throw new NotSupportedException();
        }

        public IBimBuildingModel GetBuildingModelFromDrawing(int siteId, string drawingExternalId)
        { 
            throw new NotSupportedException();
        }

        public List<IBimBuildingModel> GetBuildingModelForBuilding(int baseBuildingId, string sourceFileReferenceId)
        {
            throw new NotSupportedException();
        }

        public IUploadResult Upload2d(int buildingModelId, BuildingModel2dUpload buildingModel2dUpload)
        {
            throw new NotSupportedException();
        }

        public IUploadResult Upload3d(int buildingModelId, BuildingModel3dUpload buildingModel3dUpload)
        {
            throw new NotSupportedException();
        }

        public List<IBimBuildingModel> GetBuildingModels(int buildingId)
        {
            // Each response element becomes an IBimBuildingModel through
            // ViewBuildingModelMapper.MapToInternal.
            return _cadClient.GetBuildingModels(buildingId).ConvertAll(ViewBuildingModelMapper.MapToInternal);
        }

        /// <summary>
        /// Makes its own GetBuildingModels request and keeps only the models that have a main
        /// upload. Each kept model gives one entry pairing its Id, widened to long, with
        /// MainUpload.BoundingVolume. For example, three models of which one has no MainUpload
        /// yield two entries.
        /// </summary>
        public List<BoundingVolumeForModel> GetBoundingVolumesForModels(int buildingId)
        {
            return _cadClient.GetBuildingModels(buildingId)
                .ConvertAll(ViewBuildingModelMapper.MapToInternal)
                .Cast<ViewBuildingModelBimEntry>()
                .Where(buildingModel => buildingModel?.MainUpload != null)
                .Select(buildingModel => new BoundingVolumeForModel
                {
                    BuildingModelId = buildingModel.Id,
                    BoundingVolume = buildingModel?.MainUpload?.BoundingVolume
                })
                .ToList();
        }

        public BuildingStatus GetBuildingStatus(int buildingId)
        {
            var status = _cadClient.GetBuildingStatus(buildingId);
            return status.MapToInternal();
        }

        /// <summary>
        /// sourceFileReferenceId is not sent: only buildingId and buildingModelId reach the client,
        /// so the result does not depend on it.
        /// </summary>
        public CalbedexLevelMapping GetLevels(int buildingId, int? buildingModelId, string sourceFileReferenceId = null)
        {
            return _cadClient.GetLevels(buildingId, buildingModelId).MapToInternal();
        }

        public DrawingExportSettings GetDrawingExportSettings(int buildingId, int? buildingModelId)
        {
            return _cadClient.GetDrawingExportSettings(buildingId, buildingModelId).MapToInternal();
        }

        public ExportSettings GetExportSettings(int siteId, string documentEpisodeId, string fileName, int buildingModelId)
        {
            return _cadClient.GetExportSettings(siteId, documentEpisodeId, fileName, buildingModelId).MapToInternal();
        }

        public List<ViewBuilding> GetSiteBuildings(int siteId)
        {
            return _cadClient.GetSiteBuildings(siteId).ConvertAll(ViewBuildingMapper.MapToInternal);
        }

        public List<ViewBuilding> GetSiteBuildingsBySourceRef(int siteId, string sourceFileReferenceId)
        {
            throw new NotSupportedException();
        }

        public DrawingModelData GetModelFromDrawing(int siteId, string drawingExternalId)
        {
            return _cadClient.GetModelFromDrawing(siteId, drawingExternalId).MapToInternal();
        }

        public List<ViewSite> GetUserSites()
        {
            return _cadClient.GetUserSites().ConvertAll(ViewSiteMapper.MapToInternal);
        }

        public void ValidateUser()
        {
            _cadClient.ValidateUser();
        }

        /// <summary>
        /// The client takes the count first and the site id second, the reverse of this method's
        /// order; a null payloadCount throws NullReferenceException before any request.
        /// </summary>
        public List<string> CreateUploadSlots(int siteId, PayloadCount payloadCount)
        {
            return _cadClient.CreateUploadSlots(payloadCount.Count, siteId);
        }

        /// <summary>
        /// levels and fragments are converted element by element before the request, so a null list
        /// for either throws NullReferenceException; deletedFragments and the remaining arguments
        /// are passed unchanged.
        /// </summary>
        public IUploadResult Upload(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> deletedFragments, int buildingId, int? buildingModelId, bool surroundings, string modelName, string originalFileName, string externalId, string proxyUrl)
        {
            return _cadClient.Upload(
                levels.ConvertAll(LevelInfoMapper.MapToBimEntry),
                fragments.ConvertAll(FragmentInfoMapper.MapToBimEntry),
                deletedFragments,
                buildingId,
                buildingModelId,
                surroundings,
                modelName,
                originalFileName,
                externalId,
                proxyUrl).MapToInternal();
        }

        public BuildingModelSelection ValidateBuildingModelSelection(int siteId, int buildingId, int? buildingModelId, string revitFileId, string fileName)
        {
            return _cadClient.ValidateBuildingModelSelection(siteId, buildingId, buildingModelId, revitFileId, fileName).MapToInternal();
        }

        public SiteRestrictions GetSiteRestrictions(int buildingId, int? buildingModelId)
        {
            return _cadClient.GetSiteRestrictions(buildingId, buildingModelId).MapToInternal();
        }

        /// <summary>
        /// A null aabb is forwarded as null, since AppAabbMapper.MapToBimEntry returns null for
        /// null input.
        /// </summary>
        public void UploadCaptureElement(string payloadGuid, int groupId, string dataDescriptor, CaptureElementType captureElementType, DateTime recordingTime, AppAabb aabb)
        {
            _cadClient.CaptureElementUpload(payloadGuid, groupId, dataDescriptor, captureElementType.MapToBimEntry(), recordingTime, aabb.MapToBimEntry());
        }

        public ViewCaptureGroup AddCaptureGroup(int siteId, string name)
        {
            return _cadClient.CaptureGroupAdd(siteId, name).MapToInternal();

        }

        public List<ViewCaptureGroup> GetCaptureGroupForSite(int siteId)
        {
           // Each capture group of the site is converted with
           // ViewCaptureGroupMapper.MapToInternal.
           return _cadClient.CaptureGroupGetForSite(siteId).ConvertAll(ViewCaptureGroupMapper.MapToInternal);
        }
    }
}
