/*
 * The server operations the build plugin calls: project lookup, language and user data, log
 * entries, box settings and folders, upload data, validation, commit, rollback and file deletion.
 * Many members come in overload pairs. One form is keyed by a project RPC_ID. The other takes
 * different context, such as a user GUID, a language hash or a building model id. Implementers
 * must supply both forms.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Interfaces;

public interface IBuildService
{
    List<IProject> GetAllProjects();

    IProject GetProject(RPC_ID projectId);

    List<BoxFolder> GetFolders();

    IBoxSettings GetBoxSettings(int siteRightId);

    Language GetLanguage();

    IProject GetInitialProject();

    PluginUserData GetUserData();

    RPC_ID CreateNewLogEntry(RPC_ID projectId, string message);

    void SetLatestProject(RPC_ID projectId);

    /// <summary>
    /// Takes mappings from new drawing ids to external ids and returns the Newtonsoft-annotated
    /// BoxData. The GetUploadData overload further down returns the XML-modelled PririLorData
    /// instead.
    /// </summary>
    BoxData GetUploadData(int buildingBaseId, List<BoxFileIdMapping> filesToUpload);

    ValidateFilesResult ValidateFiles(int buildingBaseId, List<BoxValidateFile> files);

    /// <summary>
    /// drawings is nullable, so implementations must accept a null list.
    /// </summary>
    void CommitUpload(RPC_ID projectId, CommitUploadModel model, List<CommitUploadFile>? drawings,
        int buildingBaseId);

    ValidationResult ValidateFileNamingTemplates(RPC_ID projectId, List<ValidateFileNameData> files);

    bool GetUseNewUploadFlow(RPC_ID projectId);

    /// <summary>
    /// The outcome comes back as a RollbackResponse value, where UnknownError is the zero value.
    /// </summary>
    RollbackResponse UncommitInBim(RPC_ID projectId, List<int> buildingModelIds);
    
    RPC_ID CreateNewLogEntry(string message);

    IBoxSettings GetBoxSettings(int siteRightId, int? buildingModelId);

    KeyValueStringString GetLanguage(string currentLanguageHash);

    IProject GetInitialProject(string userGuid);

    PluginUserData GetUserData(string userGuid);
    
    /// <summary>
    /// Unlike the overload that takes a project id and returns nothing, this one returns a bool.
    /// </summary>
    bool SetLatestProject();
    
    
    void DeleteFiles(List<string> drawingExternalIds, int buildingModelBaseId);

    PririLorData GetUploadData(List<KeyValueStringString> drawingExternalAndName, string modelName,
        int? buildingModelId, int buildingBaseId);

    List<PririLorFile> GetBoxFilesForHiddenUpload(List<KeyValueStringString> drawingExternalAndName,
        string modelName, int? buildingModelId, int buildingBaseId);

    BoxUploadDataOld GetUploadDataOld(List<KeyValueStringString> drawingExternalAndNAme, bool include3DFile,
        string modelName, int? buildingModelId, int buildingBaseId);

    List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExternalAndName, bool include3DFile,
        string modelName, int? buildingModelId, int buildingBaseId);

    ValidationResult ValidateFileNamingTemplates(List<ValidateFileNameData> validationData);

    ValidationResult ValidateFiles(List<PririLorFile> files, List<string> deletedDrawingExternalIds,
        int buildingBaseId, bool skipWarnings);
}

/// <summary>
/// A project summary. SiteRightId and SiteId are nullable, so a project may lack either, and
/// Modules holds CadModule values.
/// </summary>
public interface IProject
{
    RPC_ID Id { get; set; }

    string Name { get; set; }

    string? PhotoUrl { get; set; }

    bool IsStarred { get; set; }

    bool IsBlocked { get; set; }

    bool IsMfaRequired { get; set; }

    int? SiteRightId { get; set; }

    List<CadModule> Modules { get; set; }

    int? SiteId { get; set; }

    bool HasFolderAccess { get; set; }
}
