using System.Collections.Generic;
using PluginCore.Shared.Enums;
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands
{
    internal class UploadServiceCommands : AbstractServiceCommand, ICommandModule
    {
        private readonly IUploadHost _host;

        internal UploadServiceCommands(IUploadHost host) : base((HostContext)host) { _host = host; }

        public override string CommandsNamespace => "PluginWeb";

        /// <summary>Gets IFC Configuration metadata</summary>
        /// <return>Returns an object containing the available attribute IFC configuration data</return>
        public PluginWeb_IFCConfigurationData IFCConfigurationSelector() {
            return _host.GetIFCConfigurationData();
        }

        /// <summary>Opens designated window</summary>
        /// <param name="windowName">Window name</param>
        /// <returns>Returns true if the window is opened and false in case of exception</returns>
        public bool CustomWindow(string windowName) {
            return _host.TryCustomWindow(windowName);
        }

        /// <summary>Gets selected building</summary>
        /// <return>Returns a BuildingModel containing building properties</return>
        public BuildingModel GetSelectedBuildingModel() {
            return _host.GetSelectedBuildingModel().Building;
        }

        /// <summary>Gets upload component info</summary>
        /// <return>Returns a UploadComponentInfoDto</return>
        public PluginWeb_UploadComponentInfo GetUploadComponentInfo() {
            return _host.GetUploadComponentInfo();
        }

        /// <summary>Gets updated files</summary>
        /// <return>Returns a List of changed CAD files</return>
        public List<PluginWeb_File> GetUpdatedFiles() {
            return _host.GetUpdatedFiles();
        }

        /// <summary>Gets upload component preview image and boxes list</summary>
        /// <param name="guid">The unique file GUID</param>
        public PluginWeb_FilePreview GetPreviewData(string guid)
        {
            return _host.GetPreviewData(guid);
        }

        /// <summary>Starts export for selected files</summary>
        /// <param name="filesToExport">The list of files to export</param>
        /// <param name="logMessage">Extra data to log (JSON)</param>
        public void ExportFiles(List<PluginWeb_File> filesToExport, string logMessage)
        {
            _host.ExportFiles(filesToExport, logMessage);
        }

        /// <summary>Cancels document export</summary>
        public void CancelExport()
        {
            _host.CancelExport();
        }

        /// <summary>Update files changing and tag it as to upload</summary>
        /// <param name="filesToUpload">List of filters which files is to upload</param>
        public void UpdateFilesToUpload(List<PluginWeb_File> filesToUpload) {
            _host.UpdateFilesToUpload(filesToUpload);
        }

        /// <summary>Gets Disciplines List</summary>
        /// <return>Returns a List of Disciplines</return>
        public List<string> GetDisciplinesList() {
            return _host.GetDisciplineProvider().GetDisciplinesList();
        }

        /// <summary>Gets Discipline value</summary>
        /// <param name="viewId">Selected file ViewID</param>
        /// <param name="disciplineKey">Key used for the TS object functions</param>
        /// <return>Returns a Discipline value</return>
        public string GetDisciplineValue(string viewId, string disciplineKey) {
            return _host.GetDisciplineProvider().GetDisciplineValue(viewId, disciplineKey);
        }

        /// <summary>Log text to plugin logging</summary>
        /// <param name="message">The message to write</param>
        /// <param name="reportToServerAsError">The server message type</param>
        public void LogToPluginLog(string message, bool reportToServerAsError)
        {
            AppInfo instance = AppInfo.GetMessageService();
            instance?.Plugin("WEB: " + message, null, reportToServerAsError, true);
        }

        /// <summary>Gets selected building folder data</summary>
        /// <returns>Selected building folder data</returns>
        public List<PluginWeb_Folder> GetFolders()
        {
            return _host.GetFolders();
        }

        /// <summary>Change folder for given files (local managers only)</summary>
        /// <param name="affectedFilesIds">The list used containing affected files ids</param> 
        /// <param name="folderId">The folder id to be changed to</param>
        public bool ChangeFolderForFiles(List<string> affectedFilesIds, int folderId)
        {
            return _host.ChangeFolderForFiles(affectedFilesIds, folderId);
        }

        /// <summary>Change property value for given files (local managers only)</summary>
        /// <param name="affectedFilesIds">The list used containing affected files ids</param> 
        /// <param name="propertyMasterId">The property ID</param>
        /// <param name="newValue">The new property value</param>
        public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, int propertyMasterId, object newValue)
        {
            return _host.ChangePropertyValueForFiles(affectedFilesIds, propertyMasterId, newValue);
        }
    }
}
