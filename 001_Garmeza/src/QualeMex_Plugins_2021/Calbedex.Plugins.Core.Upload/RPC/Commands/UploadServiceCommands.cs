/*
 * Exposes upload operations as commands under the "UploadService" namespace, each one a thin
 * pass-through to the UploadPluginBase host given at construction. Most commands log their own
 * method name at debug level, then forward their arguments unchanged and return whatever the host
 * or its upload state returns. A few add a step of their own: preview properties are reshaped into
 * key/value objects, the folder tree is pruned before it is returned, and the name-format count
 * falls back to zero. All shared state lives in the host, and the class keeps only the reference
 * to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Comments;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
    [CommandsAttribute]
    internal class UploadServiceCommands : AbstractServiceCommand, IExportHandler
    {
        /// <summary>
        /// Every command reads through this reference, which is set once in the constructor.
        /// </summary>
        private readonly UploadPluginBase _host;

        internal UploadServiceCommands(UploadPluginBase host) : base(host)
        {
            _host = host;
        }

        public override string CommandsNamespace => "UploadService";

        public string ChangeIFCConfiguration()
        {
            // MethodBase.GetCurrentMethod()?.Name gives the name of the running method, so the log
            // line names the command without a hard-coded string.
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}.", null);
            return _host.GetRootPath();
        }

        public bool CustomWindow(string windowName, List<string> fileIdsSelected)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name} with window name '{windowName}", null);
            return _host.RunUploadSafely(windowName, fileIdsSelected);
        }

        public string GetSelectedBuildingName()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            return _host.GetUploadState2().GetActiveBuildingName();
        }

        public PluginWeb_UploadComponentInfo GetUploadComponentInfo()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            return _host.GetUploadComponentInfo();
        }

        public PluginWeb_FilePreview GetPreviewData(string guid)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            return _host.GetFilePreview(guid);
        }

        public List<KeyValueStringString> GetPreviewDisplayProperties(string guid)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            // Each pair from the host becomes a KeyValueStringString, kept in the same order and
            // copied into a new list.
            return _host.GetFileDetails(guid).Select(prop => new KeyValueStringString(prop.Key, prop.Value)).ToList();
        }

        public void UpdatePreviewSelections(string fileGuid, PluginWeb_PreviewSelection selection)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            _host.UpdatePreviewSelection(fileGuid, selection);
        }

        public void ExportFiles(List<string> fileIdsToExport, PluginWeb_UploadExportSettings settings)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            _host.UploadSelectedFiles(fileIdsToExport, settings);
        }

        public bool ShouldShowUploadSideBar()
        {
            // Unlike most commands, this one and GetUploadSideBar write no debug log.
            return _host.IsUploadEnabled();
        }

        public PluginWeb_UploadSideBar GetUploadSideBar()
        {
            return _host.CreateSideBar();
        }

        public List<string> GetDisciplinesList()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            // Asks the host's upload session for its gateway and returns that gateway's keys
            // directly as the list.
            return _host.GetUploadSession().GetGateway().GetKeys();
        }

        public void LogToPluginLog(string message, bool reportToServerAsError)
        {
            Logger.LogDebug(message, null);
        }

        public List<PluginWeb_Folder> GetFolders()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            var result = _host.GetFolderTree();

            // The same list is passed to the upload state and then returned, so anything removed
            // from it there is missing from the result.
            _host.GetUploadState2().RemoveGhostLayersFolder(result);

            return result;
        }

        public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, LongId propertyMasterId, object newValue)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);

            return _host.UploadFilesToFolder(affectedFilesIds, propertyMasterId, newValue, false);
        }

        public void CheckPropertyOnModel(PluginWeb_File modelFile)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            _host.OnFileAdded(modelFile);
        }

        public int GetInitialNameFormatOption()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            // Returns 0 when the upload state, its naming format, or both are null.
            return _host.GetUploadState2()?.ProjectNamingFormat?.GetItemCount() ?? 0;
        }

        public List<LongId> GetNameFormatKeys()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            // Built from the converter's default key/value pairs, keeping only the keys, without
            // going through the host.
            return PropertyConverter.DefaultKeyValues().Select(val => val.Key).ToList();
        }

        public void UpdateVisibilityForColumns(List<LongId> propertyIds, bool shouldColumnBeVisible)
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            _host.SetColumnsVisibility(propertyIds, shouldColumnBeVisible);
        }

        public void OnUploadWindowInitialized()
        {
            Logger.LogDebug($"{MethodBase.GetCurrentMethod()?.Name}", null);
            _host.OnUploadCompleted();
        }
    }
}
