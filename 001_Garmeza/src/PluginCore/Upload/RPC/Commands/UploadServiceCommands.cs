using System.Collections.Generic;
using PluginCore.RPC;
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands
{
    internal class UploadServiceCommands : AbstractServiceCommand, IServiceCommands
    {
        private readonly UploadPlugin _host;

        internal UploadServiceCommands(UploadPlugin host) : base(host)
        {
            _host = host;
        }

        public override string CommandsNamespace => "upload";

        /// <summary>
        /// Shows the IFC configuration selected by the user from the upload popup
        /// </summary>
        public PluginWeb_IFCConfigurationData IFCConfigurationSelector()
        {
            return _host.ShowIFCConfigurationSelector();
        }

        public bool CustomWindow(string windowName)
        {
            return _host.ShowCustomWindow(windowName);
        }

        /// <summary>
        /// Returns the building model that was selected by the user in the file structure page
        /// </summary>
        public BuildingModel GetSelectedBuildingModel()
        {
            return _host.GetSelectedBuildingModel().BuildingModel;
        }

        /// <summary>
        /// Returns component featuring selected building model name, current model name, plugin version
        /// </summary>
        public PluginWeb_UploadComponentInfo GetUploadComponentInfo()
        {
            return _host.GetUploadComponentInfo();
        }

        /// <summary>
        /// Returns the list of files that were updated and should be refreshed in the BuildingModel file structure.
        /// This also resets the list of updated files, so it should not be used twice.
        /// </summary>
        public List<PluginWeb_File> GetUpdatedFiles()
        {
            return _host.GetFileIDsToRefresh();
        }

        public PluginWeb_FilePreview GetPreviewData(string guid)
        {
            return _host.GetPreviewData(guid);
        }

        public void ExportFiles(List<PluginWeb_File> filesToExport, string logMessage)
        {
            _host.ExportFiles(filesToExport, logMessage);
        }

        public void CancelExport()
        {
            _host.CancelFileExport();
        }

        public void UpdateFilesToUpload(List<PluginWeb_File> filesToUpload)
        {
            _host.UpdateFilesToUpload(filesToUpload);
        }

        public List<string> GetDisciplinesList()
        {
            return _host.AllPropertyFilters.GetAllDisciplines();
        }

        public string GetDisciplineValue(string viewId, string disciplineKey)
        {
            return _host.AllPropertyFilters.GetDisciplineValue(viewId, disciplineKey);
        }

        public void LogToPluginLog(string message, bool reportToServerAsError)
        {
            IntegratedPlugin plugin = IntegratedPlugin.GetPluginInstance();

            if (plugin == null) return;

            string fullmsg = "PluginLog: " + message;
            plugin.SafeLog(fullmsg, null, reportToServerAsError, true);
        }

        public List<PluginWeb_Folder> GetFolders()
        {
            return _host.GetFolders();
        }

        public bool ChangeFolderForFiles(List<string> affectedFilesIds, int folderId)
        {
            return _host.ChangeFolderForFiles(affectedFilesIds, folderId);
        }

        public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, int propertyMasterId, object newValue)
        {
            return _host.ChangeFilesPropertyValue(affectedFilesIds, propertyMasterId, newValue);
        }
    }
}
