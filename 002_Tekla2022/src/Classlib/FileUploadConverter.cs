/*
 * Maps a settings object and an export record onto an upload file model. ReadFile builds a new
 * model from the settings, and WriteFile copies ids, the version, the name and the last upload
 * time from the record. The third override looks up the workspace selection whose id matches the
 * model's NativeFileGuid, then fills properties, file name and box data from it. Two helpers strip
 * a suffix from a name and append a fixed extension if it is missing.
 */
using System;
using System.Collections.Generic;

internal sealed class FileUploadConverter : UploadHandlerBase<PluginSettings4, ExportRecord>
{
	public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File ReadFile(PluginSettings4 sender)
	{
		// DrawingExternalId starts as a fresh GUID, which WriteFile replaces with the record's
		// label. The asset type is NoAsset only when GetItems returns null.
		return new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File
		{
			NativeCadName = EnsureExtension(sender.Name),
			Title = sender.Name,
			FileName = GetFileName(sender.Name),
			NativeFileGuid = sender.Guid,
			DrawingExternalId = Guid.NewGuid().ToString(),
			ParentGuid = string.Empty,
			FileAssetType = (sender.GetItems() == null) ? ResourceKind.NoAsset : ResourceKind.Clash,
			SheetNumber = sender.Description,
			PreviewSelections = new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PreviewSelection>(),
			SourceModelGuid = sender.Label
		};
	}

	public override void WriteFile(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File apiCad, ExportRecord connectionData)
	{
		apiCad.DrawingExternalId = connectionData.GetExternalLabel();
		apiCad.BuildingModelExternalId = connectionData.GetCode();
		apiCad.BuildingModelId = (LongId)connectionData.GetVersion();
		// The creation time is converted to local time and then formatted with a pooled format
		// string.
		apiCad.LastUpload = connectionData.GetCreatedAt().ToLocalTime().ToString(StringPool.GetString(744378115));
		apiCad.ExistingBimTitle = connectionData.GetName();
	}

	public override void __n845554ee5ebfe91778394aa6(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File apiCad, IProjectWorkspace project, LongId? drawingID = null)
	{
		// A null project leaves selection and projects null. Find returns the first matching
		// selection, or null if none matches.
		IProjectSelectionState selection = project?.GetSelections().Find((IProjectSelectionState d) => d.__n27dad74cebf8e1ebfedad007() == apiCad.NativeFileGuid);
		List<IProjectInfo> projects = project?.GetProjects();
		// Properties is never left null: without projects, or when the conversion yields null, it
		// becomes an empty list.
		apiCad.Properties = ((projects == null) ? null : PluginWebExtensions.ToPluginProperties(projects, selection != null ? selection.GetSelections() : null)) ?? new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property>();
		// The name from ReadFile is replaced only when the selection name is not null, empty or
		// whitespace.
		apiCad.FileName = (string.IsNullOrWhiteSpace(selection != null ? selection.GetSelectionName() : null) ? apiCad.FileName : (selection != null ? selection.GetSelectionName() : null));
		// Model selections or model-box workspaces take box data from the model record.
		// Annotations or box workspaces take it from the annotation plus the workspace. In every
		// other case BoxData is left unchanged.
		if (selection is ModelRecord2 || project is ModelBoxSource)
		{
			apiCad.BoxData = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BoxData.From((ModelRecord2)selection);
		}
		else if (selection is Annotation || project is BoxSource)
		{
			apiCad.BoxData = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BoxData.From((Annotation)selection, project);
		}
	}

	private string GetFileName(string fileName)
	{
		fileName = SystemHelpers.StripSuffix(fileName);
		fileName = EnsureExtension(fileName);
		return fileName;
	}

	private string EnsureExtension(string fileName)
	{
		// A null name is returned as null. Because the extension is added only when missing,
		// calling this again does not double it.
		if (fileName != null && !fileName.EndsWith(StringPool.GetString(744387971)))
		{
			fileName += StringPool.GetString(744387971);
		}
		return fileName;
	}
}
