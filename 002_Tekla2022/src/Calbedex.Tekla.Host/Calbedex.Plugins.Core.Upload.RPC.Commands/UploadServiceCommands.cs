/*
 * Exposes upload operations as RPC commands under the "UploadService" namespace and hands the
 * upload plugin host to both the base class and its own field. Most methods log their own name and
 * then delegate straight to the host, its settings store or its cache, returning the result
 * unchanged. A few reshape or persist data on the way. The class declares no field besides the
 * host reference.
 */
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Upload.RPC.Commands
{
	[Calbedex.Plugins.Core.Comments.Commands]
	internal class UploadServiceCommands : AbstractServiceCommand, IExportService
	{
		private readonly UploadPluginBase _host;

		internal UploadServiceCommands(UploadPluginBase host) : base(host)
		{
			_host = host;
		}

		public override string CommandsNamespace => "UploadService";

		public string ChangeIFCConfiguration()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}()", null);
			// Returns the host's session summary string; no IFC configuration is changed here.
			return _host.GetSessionSummary();
		}

		public bool CustomWindow(string windowName, List<string> fileIdsSelected)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}(" + windowName, null);
			// Only the window name is logged; the selected file ids go straight to the host, whose
			// boolean result is returned.
			return _host.RunUploadCommand(windowName, fileIdsSelected);
		}

		public string GetSelectedBuildingName()
		{
			Logger.LogInfo("UploadServiceCommands." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null);
			return _host.GetSettingsStore().GetBuildingName();
		}

		public PluginWeb_UploadComponentInfo GetUploadComponentInfo()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			return _host.CreateUploadComponentInfo();
		}

		public PluginWeb_FilePreview GetPreviewData(string guid)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			return _host.GetFilePreview(guid);
		}

		public List<KeyValueStringString> GetPreviewDisplayProperties(string guid)
		{
			Logger.LogInfo($"{"UploadServiceCommands"}.{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);

			List<KeyValueStringString> properties = _host.GetFilePreviewProperties(guid);
			// Each pair is copied into a new KeyValueStringString, so the caller gets a fresh list
			// rather than the host's instance; a null list from the host would make Select throw.
			return properties.Select(k => new KeyValueStringString(k.Key, k.Value)).ToList();
		}

		public void UpdatePreviewSelections(string fileGuid, PluginWeb_PreviewSelection selection)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			_host.UpdatePreviewSelection(fileGuid, selection);
		}

		public void ExportFiles(List<string> fileIdsToExport, PluginWeb_UploadExportSettings settings)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			_host.StartExport(fileIdsToExport, settings);
		}

		public bool ShouldShowUploadSideBar()
		{
			// Unlike most commands this one does not log; the side bar is reported as shown
			// exactly when the host supports preview.
			return _host.SupportsPreview();

		}

		public PluginWeb_UploadSideBar GetUploadSideBar()
		{
			return _host.GetSideBar();
		}

		public List<string> GetDisciplinesList()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			return _host.GetCache().GetDisciplines();
		}

		public void LogToPluginLog(string message, bool reportToServerAsError)
		{
			Logger.LogInfo("PluginWeb: " + message, null);
		}

		public List<PluginWeb_Folder> GetFolders()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			List<PluginWeb_Folder> folders = _host.GetFolderTree();
			// The folder tree is stored in the settings store before it is returned, so the stored
			// folders match what the caller receives.
			_host.GetSettingsStore().PersistFolders(folders);
			return folders;
		}

		public bool ChangePropertyValueForFiles(List<string> affectedFilesIds, LongId propertyMasterId, object newValue)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			// Delegates to the host's AddFiles with the property id, the new value and false as
			// the last argument, returning its result.
			return _host.AddFiles(affectedFilesIds, propertyMasterId, newValue, false);
		}

		public void CheckPropertyOnModel(PluginWeb_File modelFile)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			// Hands the file to the host's OnFileRemoved handler.
			_host.OnFileRemoved(modelFile);
		}

		public int GetInitialNameFormatOption()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			// A null settings store or current document yields 0 as the default option.
			return _host.GetSettingsStore()?.CurrentDocument?.GetNameFormatOption() ?? 0;
		}

		public List<LongId> GetNameFormatKeys()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			List<KeyValueRpc_IdString> nameFormatKeys = PropertyChangeMapper.GetDefaultProperties();
			// Only the keys of the default properties are returned, in the mapper's order; their
			// string values are dropped.
			return nameFormatKeys.Select(k => k.Key).ToList();
		}

		public void UpdateVisibilityForColumns(List<LongId> propertyIds, bool shouldColumnBeVisible)
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			_host.SetColumnsVisibility(propertyIds, shouldColumnBeVisible);
		}

		public void OnUploadWindowInitialized()
		{
			Logger.LogInfo("UploadServiceCommands" + $".{System.Reflection.MethodBase.GetCurrentMethod()?.Name}", null);
			// Calls the host's OnDispose handler rather than any initialization routine.
			_host.OnDispose();
		}
	}
}
