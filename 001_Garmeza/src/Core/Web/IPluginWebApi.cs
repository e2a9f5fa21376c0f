/*
 * Web API for project data: row values, details, users and summaries, listing and deleting
 * projects, registering uploads of a capture type with a date and bounds, reading, creating and
 * updating file records and folders, and model references.
 */
using System;
using System.Collections.Generic;

public interface IPluginWebApi {
    List<string> GetRowValues(long projectId, RowIndex row);

    ModelCollections GetProjectDetails(long projectId, string value);

    List<TimeRange> GetProjectUsers(long projectId);

    /// <summary>
    /// The second id is nullable, so a summary can be requested without it.
    /// </summary>
    ViewSettings GetProjectSummary(long projectId, long? id);

    List<ProjectGroup> GetAllProjects();

    /// <summary>
    /// Deletion takes a string id, while the other calls take long project ids.
    /// </summary>
    void DeleteProject(string id);

    void RegisterUpload(string name, long projectId, string value, CaptureType captureType, DateTime date, Bounds3D bounds);

    FileRecord GetFileRecord(long projectId, string id);

    List<FileRecord> GetFileRecords(long projectId);

    List<TimeRange> GetProjectFiles(long projectId, string value);

    List<DrawingStyle> GetFilteredFiles(long projectId, List<ItemData> items);

    CommentBundle CreateFolder(string name, List<string> values, string value, long projectId, bool flag);

    DocumentRecord GetFolder(long projectId, string id);

    List<DocumentRecord> GetFolders(long projectId, string value);

    TimeInterval UpdateFolder(long projectId, ItemMetadata metadata, string value);

    TimeInterval UpdateFolderSettings(long projectId, DisplayOptions2 options);

    List<ModelReference> GetModelReferences(long projectId);
}
