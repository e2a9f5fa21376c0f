/*
 * Implements IBuildService by forwarding each supported call to one BoxService created in the
 * constructor, converting arguments into the generated client's types and results back into plugin
 * models through mapper classes. Auth, project id, service URL and the mapped CadProgram are fixed
 * when the instance is built, so every forwarded call works against that one project. Most
 * supported methods follow the same path: convert input lists element by element with ConvertAll,
 * call the matching BoxService method (sometimes a differently named variant), then map the reply.
 * The overloads in the Not supported region throw NotSupportedException, so callers must use the
 * signatures that rely on the constructor's settings.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.GeneratedClients;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Mappers;
using Calbedex.Plugins.Core.Client.Build.Mappers.PririLor;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using KeyValueStringString = Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString;

namespace Calbedex.Plugins.Core.Client.Build
{
    public class PririLorService : IBuildService
    {
        /// <summary>
        /// The only remote client, assigned once in the constructor and shared by every forwarded
        /// call.
        /// </summary>
        private readonly BoxService _boxService;
        public PririLorService(string auth, RPC_ID projectId, string serviceUrl, CadProgram program)
        {
            // The CadProgram is converted with MapToPririLor once here rather than on each call,
            // so changes to the program object made after construction are not passed on.
            _boxService = new BoxService(auth,projectId,serviceUrl, CadProgramMapper.MapToPririLor(program));
        }

        public RPC_ID CreateNewLogEntry(string message)
        {
            return _boxService.CreateNewLogEntry(message);
        }

        public void DeleteFiles(List<string> drawingExternalIds, int buildingModelBaseId)
        {
            _boxService.DeleteFiles(drawingExternalIds, buildingModelBaseId);
        }

        public List<IProject> GetAllProjects()
        {
            // ConvertAll builds a new list with each project mapped by
            // PluginProjectSettingMapper.MapToInternal, so an empty reply gives an empty list.
            return _boxService.GetAllProjects().ConvertAll(PluginProjectSettingMapper.MapToInternal);
        }

        public List<PririLorFile> GetBoxFilesForHiddenUpload(List<KeyValueStringString> drawingExternalAndName, string modelName,
            int? buildingModelId, int buildingBaseId)
        {
            // A null drawingExternalAndName throws NullReferenceException on ConvertAll before the
            // remote call is made. Each pair is converted to the generated key-value type, and
            // each returned file is mapped back with BoxFileMapper.MapToInternal.
            return _boxService.GetBoxFilesForHiddenUpload(
                drawingExternalAndName.ConvertAll(KeyValuePairMappers.MapToKeyValueStringString),
                modelName, buildingModelId, buildingBaseId).ConvertAll(BoxFileMapper.MapToInternal);
        }

        public BoxUploadDataOld GetUploadDataOld(List<KeyValueStringString> drawingExternalAndName, bool include3DFile, string modelName,
            int? buildingModelId, int buildingBaseId)
        {
            // The older BoxUploadDataOld model is filled from GetUploadData2 rather than
            // GetBoxUploadData, which GetUploadData uses further down.
            return BoxUploadDataOldMapper.MapToInternal(_boxService.GetUploadData2(
                drawingExternalAndName.ConvertAll(KeyValuePairMappers.MapToKeyValueStringString),
                include3DFile, modelName, buildingModelId, buildingBaseId));
        }

        public List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExternalAndName, bool include3DFile, string modelName,
            int? buildingModelId, int buildingBaseId)
        {
            // Same conversion as GetBoxFilesForHiddenUpload, plus the include3DFile flag passed
            // straight through to the remote call.
            return _boxService.GetFiles(
                    drawingExternalAndName.ConvertAll(KeyValuePairMappers.MapToKeyValueStringString),
                    include3DFile, modelName,
                    buildingModelId, buildingBaseId)
                .ConvertAll(BoxFileMapper.MapToInternal);
        }

        public List<Models.BoxFolder> GetFolders()
        {
            // Calls GetFolders2 and maps each folder to the plugin's Models.BoxFolder.
            return _boxService.GetFolders2().ConvertAll(BoxFolderMapper.MapToInternal);
        }

        public IProject GetInitialProject(string userGuid)
        {
            return PluginProjectSettingMapper.MapToInternal(_boxService.GetInitialProject(userGuid));
        }

        public Shared.Models.KeyValueStringString GetLanguage(string currentLanguageHash)
        {
            return KeyValuePairMappers.MapToInternal(_boxService.GetLanguage(currentLanguageHash));
        }

        public PluginUserData GetUserData(string userGuid)
        {
            return PluginUserDataMapper.MapToInternal(_boxService.GetPluginUserData(userGuid));
        }

        public IProject GetProject(RPC_ID projectId)
        {
            return PluginProjectSettingMapper.MapToInternal(_boxService.GetProject(projectId));
        }

        public IBoxSettings GetBoxSettings(int siteRightId, int? buildingModelId)
        {
            // The mapped settings are cast to PririLorSettings and returned through the
            // IBoxSettings interface, so a mapper result of another type throws
            // InvalidCastException here.
            return (PririLorSettings) BoxSettingsMapper.MapToInternal(_boxService.GetSettingsFromSiteRightID(siteRightId,buildingModelId));
        }

        public PririLorData GetUploadData(List<KeyValueStringString> drawingExternalAndName, string modelName, int? buildingModelId,
            int buildingBaseId)
        {
            return BoxUploadDataMapper.MapToInternal(_boxService.GetBoxUploadData(
                drawingExternalAndName.ConvertAll(KeyValuePairMappers.MapToKeyValueStringString),
                modelName, buildingModelId, buildingBaseId));
        }

        public ValidationResult ValidateFileNamingTemplates(List<Models.ValidateFileNameData> validationData)
        {
            // Each validation entry is converted with MapToPririLor before the call, and the
            // generated result is mapped back to the shared ValidationResult.
            return ValidationResultMapper.MapToInternal(_boxService.ValidateFileNamingTemplates(
                validationData.ConvertAll(ValidateFileNameDataMapper.MapToPririLor)));
        }

        public ValidationResult ValidateFiles(List<PririLorFile> files, List<string> deletedDrawingExternalIds, int buildingBaseId, bool skipWarnings)
        {
            // Files are converted with MapToPririLorFile while deletedDrawingExternalIds,
            // buildingBaseId and skipWarnings are forwarded unchanged to ValidateFiles3.
            return ValidationResultMapper.MapToInternal(_boxService.ValidateFiles3(
                files.ConvertAll(BoxFileMapper.MapToPririLorFile), deletedDrawingExternalIds, buildingBaseId,skipWarnings));
        }

        public bool SetLatestProject()
        {
            // Takes no project id and returns the client's boolean unchanged.
            return _boxService.WriteLatestProjectToDb();
        }

        #region Not supported

        /// <summary>
        /// This overload and every other member in this region throw NotSupportedException without
        /// calling the client. Most of them take an explicit project id or omit the user or
        /// language argument that the supported overloads require.
        /// </summary>
        public void SetLatestProject(RPC_ID projectId)
        {
            throw new NotSupportedException();
        }

        public Models.ValidateFilesResult ValidateFiles(int buildingBaseId, List<Models.BoxValidateFile> files)
        {
            throw new NotSupportedException();
        }

        public Models.BoxData GetUploadData(int buildingBaseId, List<Models.BoxFileIdMapping> filesToUpload)
        {
            throw new NotSupportedException();
        }

        public IBoxSettings GetBoxSettings(int siteRightId)
        {
            throw new NotSupportedException();
        }

        public PluginUserData GetUserData()
        {
            throw new NotSupportedException();
        }

        public Models.Language GetLanguage()
        {
            throw new NotSupportedException();
        }

        public IProject GetInitialProject()
        {
            throw new NotSupportedException();
        }

        public RPC_ID CreateNewLogEntry(RPC_ID projectId, string message)
        {
            throw new NotSupportedException();
        }

        public List<Models.BoxFolder> GetFolders(RPC_ID projectId)
        {
            throw new NotSupportedException();
        }

        public void CommitUpload(RPC_ID projectId, Models.CommitUploadModel model, List<Models.CommitUploadFile> drawings, int buildingBaseId)
        {
            throw new NotSupportedException();
        }

        public ValidationResult ValidateFileNamingTemplates(RPC_ID projectId, List<Models.ValidateFileNameData> files)
        {
            throw new NotSupportedException();
        }

        public bool GetUseNewUploadFlow(RPC_ID projectId)
        {
            throw new NotSupportedException();
        }
        
        public Models.RollbackResponse UncommitInBim(RPC_ID projectId, List<int> buildingModelIds)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
