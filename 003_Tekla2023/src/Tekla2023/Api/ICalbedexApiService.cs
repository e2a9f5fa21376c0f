/*
 * Declares the project-scoped remote operations and a locator that hands out the services. Every
 * ICalbedexApiService call except GetSites and SelectSite takes a projectId, so the caller needs a
 * project id before using them. SelectSite takes a site id string, and GetSites takes nothing.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

public interface ICalbedexApiService
{
    List<string> GetFileIds(long projectId, RowCounter counter);
    UploadPlan GetFileContent(long projectId, string fileId);
    List<BuildingView> GetLevels(long projectId);
    StatusFlags GetPropertyData(long projectId, long? propertyId);
    List<SiteView> GetSites();
    void SelectSite(string siteId);
    void UploadFile(string filePath, long projectId, string name, CaptureKind kind, DateTime timestamp, Bounds3D bounds);
    NamedRecord GetPropertyValue(long projectId, string propertyName);
    List<NamedRecord> GetPropertyValues(long projectId);
    List<BuildingView> GetLevelsByName(long projectId, string name);
    List<ProfileData> GetMappingsFor(long projectId, List<LevelRequest> requests);
    AllocationResultModel CreateDocument(string name, List<string> files, string description, long projectId, bool overwrite);
    BuildingModelView GetModelView(long projectId, string name);
    List<BuildingModelView> GetUserSettings(long projectId, string name);
    RangeRecord GetUploadStatus(long projectId, UploadTarget target, string fileId);
    RangeRecord GetTransferStatus(long projectId, TileGrid grid);
    List<BoundingVolume> GetNotifications(long projectId);
}

public interface IServiceLocator
{
    ICalbedexApiService GetApiService();
    IProjectService GetProjectService();
    IWorkspaceService GetSessionService();
    IWebViewSession GetFileService();
    /// <summary>
    /// Unlike GetApiService, this variant takes a CAD program and a version, so an implementation
    /// can return a different service for each program.
    /// </summary>
    ICalbedexApiService GetApiServiceFor(CadProgram program, string version);
}
