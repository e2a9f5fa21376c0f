/*
 * Supplies the upload plugin's custom button and the logic behind it. A click builds import
 * options from the chosen files and launches a plugin view with them. ValidateUpload runs that
 * same button action by itself, but only when every file matches the expected version, links
 * exist, and the project has neither scaled items nor folders. CollectUploadFiles turns flagged
 * levels tied to selected model files into items, plus a version-to-Guid map.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal sealed class UploadHelper : IWebCustomButtonProvider
{
	public void OnCustomButtonClicked(UploadPluginBase upload, List<string> files)
	{
		ILevelCreationService service = new ILevelCreationService(upload, files);
		ImportOptions options = service.GetStructure();
		IWebViewHost2 host = upload.GetContext().RegisterPlugin<ImportOptions>(options);
		upload.GetContext().LaunchPlugin(host);
	}

	public PluginWeb_CustomButton GetCustomButton()
	{
		PluginWeb_CustomButton button = new PluginWeb_CustomButton();
		// The same resource key is reused in ValidateUpload to trigger this button's action.
		button.Id = ResourceStrings.LookupString(-337319284);
		button.Icon = ResourceStrings.LookupString(-337319176);
		button.SortPriority = 1;
		button.Name = MessageCatalog.LevelMapping.ToDisplayText();
		button.Placement = ButtonPlacement.Default;
		return button;
	}

	public static void ValidateUpload(UploadPluginBase upload)
	{
		List<PluginWeb_File> files = upload.GetUploadState2().Files;
		// An empty file list passes this check, because Exists returns false.
		if (files.Exists(file => file.BoxData.Version != ResourceStrings.LookupString(-337334861)))
		{
			return;
		}
		if (EnumHelpers.IsEmptyOrNullSequence<PluginData2>(upload.GetUploadState().GetLinks()))
		{
			return;
		}
		ModelCollections collections = upload.GetSessionView().GetSessionModel().ProgramLink().GetProjectDetails(upload.GetUploadState2().Query.ProjectId, null);
		// A null collection or item list counts as false, not as an error.
		bool hasScaledItems = collections?.GetItems()?.Any(item => item.GetScale().HasValue) ?? false;
		bool hasFolders = collections?.GetFolders()?.Any() ?? false;
		if (hasScaledItems | hasFolders)
		{
			return;
		}
		upload.RunUploadSafely(ResourceStrings.LookupString(-337319284), new List<string>());
	}

	/// <summary>
	/// When there are no levels, the method returns an empty list and an empty map.
	/// </summary>
	public static List<ItemData> CollectUploadFiles(ComponentContext context, ImportResult result, out Dictionary<long, string> guidsByVersion)
	{
		List<EntryCopy> entries = ILevelCreationService.GetLevels(context);
		List<ItemData> list = new List<ItemData>();
		guidsByVersion = new Dictionary<long, string>();
		if (!entries.Any())
		{
			return list;
		}
		List<PluginWeb_File> modelFiles = context.Selection.Where(file => file.IsModel()).ToList();
		foreach (EntryCopy entry in entries)
		{
			// An entry with no tags compares a null first tag against every model file's Guid.
			if (!entry.IsFlagged() || modelFiles.All(file => file.NativeFileGuid != entry.Tags.FirstOrDefault()))
			{
				continue;
			}
			// Entries sharing a Guid produce a single item, and the first entry supplies its name
			// and weight.
			if (!list.Exists(existing => existing.GetTitle() == entry.Guid))
			{
				ItemData item = new ItemData();
				item.SetTitle(entry.Guid);
				item.Name = entry.Name;
				item.SetWeight(entry.GetScale());
				item.SetIsActive(true);
				item.SetOwner(Layer2.Model);
				list.Add(item);
			}
			// This is recorded even for duplicate Guids. A later entry with the same version
			// overwrites the earlier mapping.
			guidsByVersion[entry.GetVersion()] = entry.Guid;
		}
		return list;
	}
}
