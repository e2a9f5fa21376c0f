/*
 * Exposes a remote plugin box API as IBuildService. Each supported method builds a request from
 * its arguments, sometimes adding the project id stored at construction. It sends that request
 * through one shared retry helper and converts the response to internal models with mapper
 * classes. The constructor fixes the project id and creates the single API client, giving commit
 * uploads a longer timeout. Methods that take a projectId argument send that id rather than the
 * stored one. The remaining overloads throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using PluginsBoxApi.Entities;
using Calbedex.Shared.RPC;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Mappers;
using Calbedex.Plugins.Core.Client.Build.Mappers.PririLor;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared;
using Calbedex.Plugins.Core.Client.Shared.Models;
using BoxValidateFile = Calbedex.Plugins.Core.Client.Build.Models.BoxValidateFile;
using CommitUploadFile = Calbedex.Plugins.Core.Client.Build.Models.CommitUploadFile;
using CommitUploadModel = Calbedex.Plugins.Core.Client.Build.Models.CommitUploadModel;
using ValidateFileNameData = Calbedex.Plugins.Core.Client.Build.Models.ValidateFileNameData;

namespace Calbedex.Plugins.Core.Client.Build
{
    using Calbedex.Plugins.Core.Client.Build.Mappers;
    public class BuildService : IBuildService
    {
        /// <summary>
        /// Created once in the constructor and shared by every request method; each call goes
        /// through SendRequestWithRetry rather than straight to the client.
        /// </summary>
        private readonly IPluginsBoxApi _pluginsBoxApi;
        /// <summary>
        /// Set only in the constructor. GetFolders, GetLanguage, GetUploadData and ValidateFiles
        /// send this id, while methods with their own projectId parameter ignore it.
        /// </summary>
        private RPC_ID _projectId;

        public BuildService(string baseUrl, string auth, CadProgram program, RPC_ID projectId)
        {
            _projectId = projectId;
            // Per-request-type timeout overrides passed to the client. Only CommitUploadRequest is
            // listed, at five minutes, so all other requests keep the client's default timeout.
            var timeoutLongerThanDefault = new Dictionary<Type, TimeSpan>
            {
                {typeof(CommitUploadRequest), TimeSpan.FromMinutes(5) },
            };
            // The CadProgram is converted to its DTO form here, so the client is bound to one
            // program for the life of this service.
            _pluginsBoxApi = new PluginsBoxApiClient(baseUrl, auth, "2026.1", CadProgramMapper.MapToBoxDto(program), timeoutLongerThanDefault);
        }
        
        public IBoxSettings GetBoxSettings(int siteRightId)
        {
            var requestBody = new GetBoxSettingsRequest
            {
                SiteRightsID = siteRightId,
            };
            // The lambda captures the already-built request object, so each attempt made by the
            // retry helper sends that same object.
            var serviceCall = () => _pluginsBoxApi.GetBoxSettings(requestBody);
            var settings = SendRequestWithRetry(serviceCall);
            return BoxSettingsMapper.MapToInternal(settings);
        }

        /// <summary>
        /// This overload with a building model id is not supported and always throws; use
        /// GetBoxSettings(int) instead.
        /// </summary>
        public IBoxSettings GetBoxSettings(int siteRightId, int? buildingModelId)
        {
            throw new NotSupportedException();
        }

        public List<IProject> GetAllProjects()
        {
            var requestBody = new GetAllProjectsRequest();
            var serviceCall = () => _pluginsBoxApi.GetAllProjects(requestBody);
            var projectsResponse = SendRequestWithRetry(serviceCall);
            // Only the AccessibleProjects list is used; each entry is mapped independently, so an
            // empty list yields an empty result.
            return projectsResponse.AccessibleProjects.ConvertAll(ProjectMapper.MapToInternal);

        }

        public List<BoxFolder> GetFolders()
        {
            var requestBody = new GetFoldersRequest
            {
                ProjectID = _projectId
            };
            var serviceCall = () => _pluginsBoxApi.GetFolders(requestBody);
            var folders = SendRequestWithRetry(serviceCall);
            return folders.Folders.ConvertAll(BoxFolderMapper.MapToInternal);
        }

        public Language GetLanguage()
        {
            var requestBody = new GetLanguageRequest
            {
                ProjectID = _projectId
            };
            var serviceCall = () => _pluginsBoxApi.GetLanguage(requestBody);
            var language = SendRequestWithRetry(serviceCall);
            return LanguageMapper.MapToInternal(language);
        }

        public IProject GetInitialProject()
        {
            var requestBody = new GetInitialProjectRequest();
            var serviceCall = () => _pluginsBoxApi.GetInitialProject(requestBody);
            var response = SendRequestWithRetry(serviceCall);
            // The response wraps a single Project, which is unwrapped before mapping.
            return ProjectMapper.MapToInternal(response.Project);
        }

        public PluginUserData GetUserData()
        {
            var requestBody = new GetUserDataRequest();
            var serviceCall = () => _pluginsBoxApi.GetUserData(requestBody);
            var userdata = SendRequestWithRetry(serviceCall);
            return PluginUserDataMapper.MapToInternal(userdata);
        }

        public RPC_ID CreateNewLogEntry(RPC_ID projectId, string message)
        {
            var requestBody = new CreateNewLogEntryRequest
            {
                ProjectID = projectId,
                Message = message,
            };
            var serviceCall = () => _pluginsBoxApi.CreateNewLogEntry(requestBody);
            var uploadLogId = SendRequestWithRetry(serviceCall).UploadLogID;
            // Only the UploadLogID field is kept, and it is explicitly cast to RPC_ID before being
            // returned.
            return (RPC_ID)uploadLogId;
        }

        public IProject GetProject(RPC_ID projectId)
        {
            var requestBody = new GetProjectRequest
            {
                ProjectID = projectId,
            };
            var serviceCall = () => _pluginsBoxApi.GetProject(requestBody);
            var response = SendRequestWithRetry(serviceCall);
            return ProjectMapper.MapToInternal(response.Project);
        }

        public void SetLatestProject(RPC_ID projectId)
        {
            var requestBody = new SetLatestProjectRequest
            {
                ProjectID = projectId
            };
            var serviceCall = () => _pluginsBoxApi.SetLatestProject(requestBody);
            // The response is discarded; the call matters only for its effect, and an exception
            // from the retry helper still reaches the caller.
            SendRequestWithRetry(serviceCall);
        }

        public BoxData GetUploadData(int buildingBaseId, List<BoxFileIdMapping> filesToUpload)
        {
            var requestBody = new GetUploadDataRequest
            {
                ProjectID = _projectId,
                BuildingBaseID = buildingBaseId,
                UploadDataRequestFiles = filesToUpload.Select((file) => new UploadDataRequestFile
                {
                    Name = file.Name,
                    BuildingModelID = file.BuildingModelId,
                    ExternalID = file.ExternalId,
                    IsDrawing = file.IsDrawing
                }).ToList()
            };
            var serviceCall = () => _pluginsBoxApi.GetUploadData(requestBody);
            var uploadData = SendRequestWithRetry(serviceCall);
            return BoxDataMapper.MapToInternal(uploadData);
        }

        public ValidateFilesResult ValidateFiles(int buildingBaseId, List<BoxValidateFile> files)
        {
            var requestBody = new ValidateFilesRequest
            {
                ProjectID = _projectId,
                BuildingBaseID = buildingBaseId,
                Files = files.ConvertAll(BoxValidateFileMapper.MapToBoxDto)
            };
            var serviceCall = () => _pluginsBoxApi.ValidateFiles(requestBody);
            var validation = SendRequestWithRetry(serviceCall);
            return ValidateFilesResultMapper.MapToInternal(validation);
        }

        public void CommitUpload(RPC_ID projectId, CommitUploadModel model, List<CommitUploadFile> drawings, int buildingBaseId)
        {
            var requestBody = new CommitUploadRequest
            {
                ProjectID = projectId,
                Model = CommitUploadModelMapper.MapToBoxDto(model),
                Drawings = drawings?.ConvertAll(CommitUploadFileMapper.MapToBoxDto),
                BuildingBaseID = buildingBaseId,
            };
            var serviceCall = () => _pluginsBoxApi.CommitUpload(requestBody);
            // Passes an attempt count of 1 to the retry helper, overriding the default of 2 used
            // by every other call.
            SendRequestWithRetry(serviceCall, 1); // we only want one reply on the commit upload
        }

        public ValidationResult ValidateFileNamingTemplates(RPC_ID projectId, List<ValidateFileNameData> files)
        {
            var requestBody = new ValidateFileNamingTemplatesRequest
            {
                ProjectID = projectId,
                Files = files?.ConvertAll(ValidateFileNameDataMapper.MapToBoxDto)
            };
            var serviceCall = () => _pluginsBoxApi.ValidateFileNamingTemplates(requestBody);
            var validationResults = SendRequestWithRetry(serviceCall).ValidationResults;

            // A null ValidationResults in the response is returned to the caller as null instead
            // of being mapped, so callers must handle null.
            if (validationResults == null)
            {
                return null;
            }

            // Converts to the older ValidationResult shape that this method's signature returns.
            return FileNameValidationResultMapper.MapToOldServiceModel(validationResults);
        }

        public bool GetUseNewUploadFlow(RPC_ID projectId)
        {
            var requestBody = new GetUseNewUploadFlowRequest
            {
                ProjectID = projectId
            };
            var serviceCall = () => _pluginsBoxApi.GetUseNewUploadFlow(requestBody);
            // The flag is read straight from the response, with no mapper in between.
            return SendRequestWithRetry(serviceCall).UseNewFlow;
        }

        public RollbackResponse UncommitInBim(RPC_ID projectId, List<int> buildingModelIds)
        {
            var requestBody = new UncommitInBimRequest
            {
                ProjectID = projectId,
                BuildingModelIds = buildingModelIds.Select((i => BimIdConversionCompatibity.SafeToLong(i))).ToList()
            };
            var serviceCall = () => _pluginsBoxApi.UncommitInBim(requestBody);
            // Only ResponseEnum from the response is used, then mapped to the internal
            // RollbackResponse.
            var rollbackresponse = SendRequestWithRetry(serviceCall).ResponseEnum;
            return RollbackResponseMapper.MapToInternal(rollbackresponse);
        }

        /// <summary>
        /// Shared by every public request method; the constraint limits it to PluginsBoxResponse
        /// types, and callers that omit retryAttempts get 2.
        /// </summary>
        private static Response SendRequestWithRetry<Response>(Func<Response> serviceCall, int retryAttempts = 2) where Response : PluginsBoxResponse
        {
            // Stop condition: a PluginsBoxApiException whose status code is from 400 to 499. For
            // example, 404 matches, but 500 or 503 does not.
            bool StopRetryPredicate(Exception e) => 
                e is PluginsBoxApiException ex && 
                (int)ex.StatusCode >= 400 && 
                (int)ex.StatusCode < 500;

            // Retry condition: only a PluginsBoxApiException with status 502, 503 or 504. A 500,
            // or any exception of another type, matches neither this list nor the stop predicate,
            // so how it is handled is left to WrapCallWithRetry.
            var statusCodesToRetry = new List<System.Net.HttpStatusCode> { System.Net.HttpStatusCode.BadGateway, System.Net.HttpStatusCode.GatewayTimeout, System.Net.HttpStatusCode.ServiceUnavailable };
            return ServiceCallWithRetry.WrapCallWithRetry(serviceCall, (e) => e is PluginsBoxApiException ex && statusCodesToRetry.Contains(ex.StatusCode), StopRetryPredicate, retryAttempts);
        }
        
        /// <summary>
        /// This overload and those below it always throw NotSupportedException; callers need the
        /// overloads defined earlier in the class.
        /// </summary>
        public List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExternalAndName, bool include3DFile, string modelName, int? buildingModelId, int buildingBaseId)
        {
            throw new NotSupportedException();
        }
        public BoxUploadDataOld GetUploadDataOld(List<KeyValueStringString> drawingExternalAndNAme, bool include3DFile, string modelName, int? buildingModelId, int buildingBaseId)
        {
            throw new NotSupportedException();
        }
        public List<PririLorFile> GetBoxFilesForHiddenUpload(List<KeyValueStringString> drawingExternalAndName, string modelName, int? buildingModelId, int buildingBaseId)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The parameterless form always throws; SetLatestProject(RPC_ID) is the working overload.
        /// </summary>
        public bool SetLatestProject()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Always throws; CreateNewLogEntry(RPC_ID, string) is the working overload, taking the
        /// project id explicitly.
        /// </summary>
        public RPC_ID CreateNewLogEntry(string message)
        {
            throw new NotSupportedException();
        }
        public PluginUserData GetUserData(string userGuid)
        {
            throw new NotSupportedException();
        }
        public IProject GetInitialProject(string userGuid)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Always throws; the parameterless GetLanguage fetches the language for the stored project
        /// id.
        /// </summary>
        public KeyValueStringString GetLanguage(string currentLanguageHash)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Deleting files is not supported by this service at all, since no other method here sends
        /// a delete request.
        /// </summary>
        public void DeleteFiles(List<string> drawingExternalIds, int buildingModelBaseId)
        {
            throw new NotSupportedException();
        }
        public PririLorData GetUploadData(List<KeyValueStringString> drawingExternalAndName, string modelName, int? buildingModelId, int buildingBaseId)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Always throws; the working overload also takes a projectId.
        /// </summary>
        public ValidationResult ValidateFileNamingTemplates(List<ValidateFileNameData> validationData)
        {
            throw new NotSupportedException();
        }
        public ValidationResult ValidateFiles(List<PririLorFile> files, List<string> deletedDrawingExternalIds, int buildingBaseId, bool skipWarnings)
        {
            throw new NotSupportedException();
        }
    }
}
