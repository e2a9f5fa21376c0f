/*
 * Exposes upload operations under the "PluginUpload" command namespace by forwarding each call to
 * the IUploadPlugin host given to the constructor, which is also handed to the
 * AbstractServiceCommand base. Most methods return the host's result unchanged.
 * GetSelectedBuildingModel and the two discipline methods instead unwrap or query the object the
 * host returns. Error reports from the UI bypass the host and go to the PluginLogger singleton.
 */
using System.Collections.Generic;
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using PluginCore.Upload.Services;

namespace PluginCore.Upload.RPC.Commands
{
	internal class UploadServiceCommands : AbstractServiceCommand, ICommands
	{
		/// <summary>
		/// The same instance passed to the base constructor, kept here so every command can call
		/// the typed upload members.
		/// </summary>
		private readonly IUploadPlugin _host;

		internal UploadServiceCommands(IUploadPlugin host) : base(host)
		{
			_host = host;
		}

		public override string CommandsNamespace => "PluginUpload";

		public PluginWeb_IFCConfigurationData IFCConfigurationSelector()
		{
			return _host.IFCConfigurationSelector();
		}

		public bool CustomWindow(string windowName)
		{
			return _host.CustomWindow(windowName);
		}

		public BuildingModel GetSelectedBuildingModel()
		{
			// Only the Model of the host's selection is returned, so a null selection throws
			// NullReferenceException here.
			return _host.GetSelectedBuildingModel().Model;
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

		public void ExportFiles(List<PluginWeb_File> filesToExport, string logMessage)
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

		public List<string> GetDisciplinesList()
		{
			// The disciplines object is fetched from the host again on every call; nothing is
			// cached here.
			return _host.GetDisciplinesList().GetDisciplines();
		}

		public string GetDisciplineValue(string viewId, string disciplineKey)
		{
			return _host.GetDisciplinesList().GetDisciplineValue(viewId, disciplineKey);
		}

		public void LogToPluginLog(string message, bool reportToServerAsError)
		{
			var plog = PluginLogger.GetInstance();
			// GetInstance may yield null, in which case the report is silently dropped. The
			// message is appended straight after the marker with no separator, no exception is
			// passed, and reportToServerAsError is forwarded unchanged.
			plog?.LogError("---- Issue reported from UI ----" + message, null, reportToServerAsError, true);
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
			return _host.ChangePropertyValueForFiles(affectedFilesIds, propertyMasterId, newValue);
		}
	}
}
