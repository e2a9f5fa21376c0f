/*
 * Supplies the request that describes the IFC configuration service and applies configurations
 * sent back through it. Everything goes through one shared web-view session for settings, files,
 * upload and progress. GetInfo builds the request from fixed sizes, an address derived from the
 * session id, and a command list. AssignIfcConfiguration saves new JSON on the IFC file and
 * uploads it. Only after a successful upload does it update acceptance, the main file setting and
 * the progress form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Stellt die Konfiguration für den IFC Export bereit
/// </summary>
internal sealed class IfcConfigurationProvider : IInfoProvider
{
	private readonly IWebViewSession session;

	/// <summary>
	/// Konstruktor
	/// </summary>
	public IfcConfigurationProvider(IWebViewSession session) 
	{
		this.session = session;
	}

	public DrawingRequest GetInfo()
	{
		DrawingRequest request = new DrawingRequest();
		request.SetDepth(500);
		request.SetRows(400);
		request.SetLabel("CalbedexAPI IFC Export Service");
		string baseAddress = session.GetSessionId() + StringPool.GetString(744420579);
		request.SetDescription(new Uri(string.Join(StringPool.GetString(744416573), new string[] { baseAddress, StringPool.GetString(744378185) })).ToString());
		List<ServiceCommands> commands = new List<ServiceCommands>() 
			{ new IFCConfigurationServiceCommands(this) };
		// The list is passed by ref, so the session can add to it or replace it before it is
		// attached to the request.
		session.CollectItems(ref commands);
		request.SetItems(commands);
		return request;
	}

	/// <param name="json"></param>
	public void AssignIfcConfiguration(string json) 
	{
		FileCollection files = session.GetSettingsStore();
		PluginWeb_File file = files.FindFile(f => f.FileAssetType == ResourceKind.IFC);
		if (file != null) 
		{
			file.IFCConfiguration = json;
			if (session.TryUpload(file.NativeFileGuid, (LongId)(-998L), json, false)) 
			{
				session.Update_Accepted_or_Denied(new List<PluginWeb_File>() { file });
				session.GetSettingsStore().SetMainFile_IFCConfiguration(json);
				session.GetProgressForm().Process_RemoveFile();
				return;
			}
		}
		// Reached both when no IFC file exists, leaving the file name empty, and when the upload
		// fails.
		Logger.LogFatal("Can not find self stored file: " + file?.FileName + "with new config: " + json, null);
	}

	/// <param name="json"></param>
	/// <returns></returns>
	public bool IsValidConfiguration(string json) 
	{
		// Only rejects null or empty strings; the JSON itself is never parsed here.
		return !string.IsNullOrEmpty(json);
	}

	/// <returns></returns>
	public List<string> GetAssetNames() 
	{
		return session.GetFileStore().GetPresets().Select(c => c.Name).ToList();
	}

	/// <returns></returns>
	public string GetCurrentProjectName() 
	{
		return session.GetSettingsStore().Project.GetName();
	}
}
