/*
 * Exposes upload operations to the web UI as RPC commands. Each public method forwards its
 * arguments to the Plugin host given to the constructor and returns the host's result unchanged,
 * so behaviour and errors come from the host. Discipline queries go through the host's discipline
 * provider, and the selected building comes from the host's model info. Logging is the one method
 * that does its own work, writing through a logger looked up at call time.
 */
using System;
using System.Collections.Generic;
using PluginCore.RPC;
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.Commands
{
    internal class UploadServiceCommands : AbstractServiceCommand, IServiceCommand
    {
        /// <summary>
        /// Set once in the constructor, also handed to the base class, and shared by every command
        /// below.
        /// </summary>
        private readonly Plugin _host;

        public override string CommandsNamespace => nameof(_host.PluginNamespace);

        internal UploadServiceCommands(Plugin host) : base(host)
        {
            _host = host;
        }

        public PluginWeb_IFCConfigurationData IFCConfigurationSelector()
        {
            return _host.ShowIfcConfigurationWindow();
        }

        public bool CustomWindow(string windowName)
        {
            return _host.ShowCustomWindow(windowName);
        }

        public BuildingModel GetSelectedBuildingModel()
        {
            return _host.GetTeklaModelInfo().SelectedBuilding;
        }

        public PluginWeb_UploadComponentInfo GetUploadComponentInfo()
        {
            return _host.GetUploadComponentInfo();
        }

        public List<PluginWeb_File> GetUpdatedFiles()
        {
            return _host.GetUpdatedFiles();
        }

        public PluginWeb_FilePreview GetPreviewData(string guid)
        {
            return _host.GetPreviewData(guid);
        }

        public void ExportFiles(List<PluginWeb_File> filesToExport, String logMessage)
        {
            _host.ExportFiles(filesToExport, logMessage);
        }

        public void CancelExport()
        {
            _host.CancelExport();
        }

        public void UpdateFilesToUpload(List<PluginWeb_File> filesToUpload)
        {
            _host.UpdateFilesToUpload(filesToUpload);
        }

        /// <summary>
        /// The provider is fetched from the host on every call rather than cached, so each call
        /// uses whatever provider the host returns at that moment.
        /// </summary>
        public List<string> GetDisciplinesList()
        {
            return _host.GetDisciplineProvider().GetDisciplinesList();
        }

        public string GetDisciplineValue(string viewId, string disciplineKey)
        {
            return _host.GetDisciplineProvider().GetDisciplineValue(viewId, disciplineKey);
        }

        /// <summary>
        /// When no logger is available the message is dropped silently and nothing is thrown;
        /// otherwise it gets a "Web UI: " prefix so entries from the UI stand apart, and
        /// reportToServerAsError is passed through unchanged.
        /// </summary>
        public void LogToPluginLog(string message, bool reportToServerAsError)
        {
            AppContext logger = AppContext.GetLogger();
            if (logger == null)
            {
                return;
            }
            string logMessage = "Web UI: " + message;
            logger.Log(logMessage, null, reportToServerAsError, true);
        }

        public List<PluginWeb_Folder> GetFolders()
        {
            return _host.GetFolders();
        }

        public bool ChangeFolderForFiles(List<String> affectedFilesIds, Int32 folderId)
        {
            return _host.ChangeFolderForFiles(affectedFilesIds, folderId);
        }

        public Boolean ChangePropertyValueForFiles(List<String> affectedFilesIds, Int32 propertyMasterId, Object newValue)
        {
            return _host.ChangePropertyValueForFiles(affectedFilesIds, propertyMasterId, newValue);
        }
    }
}
