using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Bim.Interfaces
{
  public interface IBimService
  {
    /// <summary>Create slots to use for uploading</summary>
    List<string> CreateUploadSlots(int siteId, PayloadCount payloadCount);

    /// <summary> Get the status of a building.</summary>
    BuildingStatus GetBuildingStatus(int buildingId);

    /// <summary> Get the levels for a building</summary>
    CalbedexLevelMapping GetLevels(int buildingId, int? buildingModelId = null, string sourceFileReferenceId = null);

    /// <summary> Get buildings for a site</summary>
    List<ViewBuilding> GetSiteBuildings(int siteId);

    /// <summary> Get the restrictions for a site</summary>
    SiteRestrictions GetSiteRestrictions(int buildingId, int? buildingModel3dId);

    /// <summary> Get the user's sites</summary>
    List<ViewSite> GetUserSites();

    /// <summary> Logs an error</summary>
    void LogError(string message);
    
    /// <summary> Logs telemetry</summary>
    void LogTelemetry(string json);

    /// <summary> Upload a capture element</summary>
    void UploadCaptureElement(string payloadGuid, int groupId, string dataDescriptor, CaptureElementType fileType, System.DateTime recordingTime, AppAabb aabb);
    
    //  <summary>Add a capture group</summary>
    ViewCaptureGroup AddCaptureGroup(int siteId, string name);

    // <summary>Get Capture groups</summary>
    List<ViewCaptureGroup> GetCaptureGroupForSite(int siteId);

    /// <summary> Get all building if they were created by the BIM plugin</summary>
    List<ViewBuilding> GetSiteBuildingsBySourceRef(int siteId, string sourceFileReferenceId);

    /// <summary> Add or modify levels in vp.Levels. </summary>
    List<ViewLevel> AddOrUpdateLevels(int buildingId, List<LevelInfo> levels);

    /// <summary> Allocate a building model for the given combination of building model. </summary>
    ModelAllocationResult AllocateModelsForBuildingModel(CadProgram cadProgram, List<string> externalIds, string sourceFileReferenceId,
      int buildingTransformId, bool canRemap);

    /// <summary>Get building model from drawing external Id.</summary>
    IBimBuildingModel GetBuildingModelFromDrawing(int siteId, string drawingExternalId);
    
    /// <summary> Get building models for a base building from sourceFileReferenceId.</summary>
    List<IBimBuildingModel> GetBuildingModelForBuilding(int baseBuildingId, string sourceFileReferenceId);

    /// <summary> Upload a building model as a session, which is the 2d API</summary>
    IUploadResult Upload2d(int buildingModelId, BuildingModel2dUpload buildingModel2dUpload);

    /// <summary> Upload a building model as a session, which is the 3d API</summary>
    IUploadResult Upload3d(int buildingModelId, BuildingModel3dUpload buildingModel3dUpload);

    /// <summary>Get model from drawing external Id.</summary>
    DrawingModelData GetModelFromDrawing(int siteId, string drawingExternalId);

    /// <summary> Gets building models that are Ready or WaitingForAcceptance within a specific building.</summary>
    List<IBimBuildingModel> GetBuildingModels(int buildingId);

    /// <summary> Gets all the bounding volumes for all models attached to a specific building.</summary>
    List<BoundingVolumeForModel> GetBoundingVolumesForModels(int buildingId);

    /// <summary>
    /// Return the ExportSettings for the given file by its "fileName". If buildingModelId is specified validate that the given
    /// "fileName" matches the model type that the buildingModelId represents. If a match does not exist then return null.
    /// </summary>
    ExportSettings GetExportSettings(int siteId, string documentEpisodeId, string fileName, int buildingModelId);

    /// <summary> Gets drawing export settings for a building.</summary>
    DrawingExportSettings GetDrawingExportSettings(int buildingId, int? buildingModelId);
    IUploadResult Upload(List<LevelInfo> levels, List<FragmentInfo> fragments, List<string> deletedFragments, int buildingId, int? buildingModelId, bool surroundings, string modelName, string originalFileName,
        string externalId, string proxyUrl);

    /// <summary> Validates the given variables and returns the validated Building Model Selection structure.</summary>
    BuildingModelSelection ValidateBuildingModelSelection(int siteId, int buildingId, int? buildingModelId, string revitFileId,
      string fileName);

    /// <summary> This requires the users to be online to also get support for users with expiring licenses.</summary>
    void ValidateUser();
  }
}
