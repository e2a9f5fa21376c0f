/*
 * Exposes the upload service's remote commands, mostly by forwarding each call to the IUploadHost
 * given at construction, which is also passed to the base class. Results come back from the host
 * as is, covering IFC configuration, files to export or upload, previews, folders, per-file
 * property changes and drawing disciplines. Logging is the one command that bypasses the host and
 * goes to the Dialogs singleton.
 */
using System.Collections.Generic;
using PluginCore.RPC;
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using PluginWeb_UploadComponentInfo = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_UploadComponentInfo;

namespace PluginCore.Upload.RPC.Commands
{
    using BuildingModel = PluginCore.Shared.Models.BuildingModel;

    internal class UploadServiceCommands : AbstractServiceCommand, IUploadServiceCommands
    {
        /// <summary>
        /// Kept alongside the base class's copy so calls can reach IUploadHost members; set once in
        /// the constructor and never replaced.
        /// </summary>
        private readonly IUploadHost _host;

        internal UploadServiceCommands(IUploadHost host) : base(host)
        {
            _host = host;
        }

        public override string CommandsNamespace => "UploadService";




        #region Selector

        public PluginWeb_IFCConfigurationData IFCConfigurationSelector()
        {
            return _host.GetIFCConfigurationData();
        }



        #endregion


        public bool CustomWindow(string windowName)
        {
            return _host.CreateCustomWindow(windowName);
        }


        public BuildingModel GetSelectedBuildingModel()
        {
            // Takes only the VisibleBuilding property from the host's configuration data and drops
            // the rest.
            return _host.GetConfigurationData().VisibleBuilding;
        }

        public PluginWeb_UploadComponentInfo GetUploadComponentInfo()
        {
            return _host.GetInitializationData();
        }

        public List<PluginWeb_File> GetUpdatedFiles()
        {
            return _host.CheckFileDataStatusAndGetUpdatedFilesIfExist();
        }

        public PluginWeb_FilePreview GetPreviewData(string guid)
        {
            return _host.GetPreviewData(guid);
        }

        public void ExportFiles(List<PluginWeb_File> filesToExport, string logMessage)
        {
            // Returns nothing; this call only hands the file list and log text to ExportReq.
            _host.ExportReq(filesToExport, logMessage);
        }

        public void CancelExport()
        {
            _host.CancelExport();
        }

        public void UpdateFilesToUpload(List<PluginWeb_File> filesToUpload)
        {
            _host.UpdateFilesToUpload(filesToUpload);
        }


        public List<string> GetDisciplinesList()
        {
            // The drawing-discipline object is fetched from the host again on every call rather
            // than cached here.
            return _host.GetTeklaDrawingDiscipline().GetDisciplinesList();
        }

        public string GetDisciplineValue(string viewId, string disciplineKey)
        {
            // Looks up the value stored under disciplineKey for the given view id in that same
            // discipline object.
            return _host.GetTeklaDrawingDiscipline().GetDisciplineKeyValue(viewId, disciplineKey);
        }

        public void LogToPluginLog(string message, bool reportToServerAsError)
        {
            // When no Dialogs instance exists, the message is dropped silently and the caller is
            // not told.
            var logger = Dialogs.GetInstance();

            if (logger == null)
            {
                return;
            }

            // Every message gets a fixed prefix; reportToServerAsError is passed through, the
            // second argument is always null and the last always true.
            logger.Log("'ZentaFen Documents' Log: " + message, null, reportToServerAsError, true);
        }

        public List<PluginWeb_Folder> GetFolders()
        {
            return _host.GetFolders();
        }

        public bool ChangeFolderForFiles(List<string> affectedFilesIds, int folderId)
        {
            // The host's boolean is returned unchanged for the whole list of file ids at once.
            return _host.ChangeFolderForFiles(affectedFilesIds, folderId);
        }

        public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, int propertyMasterId, object newValue)
        {
            return _host.ChangePropertyValueForFiles(affectedFilesIds, propertyMasterId, newValue);
        }
    }
}
