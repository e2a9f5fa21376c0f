/*
 * Maps a ReportSection to a PluginWeb_File for upload, then lets callers enrich that file with
 * project context and with an existing CadModelFile. ApplyContext reads the NativeFileGuid and
 * FileName that MapToFile sets, matching a project selection to fill properties, display name and
 * box data. ApplyMapping copies the model's identity, author and upload time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class FileUploadMapper : FileMapperBase<ReportSection, CadModelFile> {
    public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File MapToFile(ReportSection section) {
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File();
        file.NativeCadName = section.Title;
        file.Title = section.Name;
        file.FileName = BuildFileName(section.Title);
        file.NativeFileGuid = section.Guid;
        file.FileAssetType = ViewKind.Model;
        // The flag is true when property export is enabled or the section has notes, and the
        // number is the note count: 3 notes gives (true, 3), while no notes with export off gives
        // (false, 0).
        file.RoomsExport = new Calbedex.Plugins.Core.Client.Shared.Models.KeyValueBooleanNumber(PluginProvider.IsPropertyExportEnabled() || section.GetNotes().Count > 0, section.GetNotes().Count);
        file.PreviewSelections = BuildPreviewSelections(section);
        return file;
    }
    public override void ApplyContext(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, IPluginContext context, System.Nullable<LongId> revision = default) {
        // With no context there is no selection; otherwise the first service whose version equals
        // the revision or whose GUID equals the file's GUID is used.
        IProjectSelection selection = context != null ? context.GetServices().Find(candidate => (long?)candidate.GetVersion() == (long?)revision || candidate.GetGuid() == file.NativeFileGuid) : null;
        List<IProjectEntry> entries = context != null ? context.GetEntries() : null;
        // Properties falls back to an empty list when there is no context, no entries, or the
        // conversion yields null.
        file.Properties = (entries != null ? PropertyConversions.ToPluginWebProperties(entries, selection?.GetTagsOrEmpty()) : null) ?? new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property>();
        file.FileName = !string.IsNullOrWhiteSpace(selection?.GetDisplayName()) ? selection?.GetDisplayName() : file.FileName;
        // A draft selection or a box-data context returns here, so the ProjectRecord branch below
        // does not run for it.
        if (selection is PropertyDraft || context is BoxDataHolder) {
            if (selection != null) {
                file.BoxData = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BoxData.From((PropertyDraft)selection);
            }
            return;
        }
        if (selection is ProjectRecord || context is DrawingSet) {
            file.BoxData = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_BoxData.From((ProjectRecord)selection, context);
        }
    }
    public override void ApplyMapping(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, CadModelFile model) {
        file.BuildingModelExternalId = model.GetName();
        file.BuildingModelId = (LongId)model.GetSize();
        file.LastUpload = model.GetCreated().ToLocalTime().ToString(ResourceStrings.LookupString(-337345503));
        file.ExistingBimTitle = model.GetAuthor();
    }
    private static string BuildFileName(string name) {
        return AppendExtension(SystemHelpers.SanitizeFileName(name), name);
    }
    private static string BuildFileNameFrom(string name, string sourceName) {
        return AppendExtension(SystemHelpers.SanitizeFileName(name), sourceName);
    }
    /// <summary>
    /// The extension comes from the unsanitized source name and is appended only when the stripped
    /// name does not already end with it; a source without an extension gives an empty one, which
    /// every string ends with, so nothing is added.
    /// </summary>
    private static string AppendExtension(string name, string sourceName) {
        string extension = Path.GetExtension(sourceName);
        name = SystemHelpers.StripSuffix(name);
        if (name != null && !name.EndsWith(extension)) {
            name += extension;
        }
        return name;
    }
    private System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PreviewSelection> BuildPreviewSelections(ReportSection section) {
        System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PreviewSelection> list = new System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PreviewSelection>();
        if (PluginProvider.IsPropertyExportEnabled() || section.GetNotes().Any()) {
            list.Add(new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PreviewSelection {
                Id = ExportType.RoomExport,
                IsEnabled = true,
                DisplayText = MessageCatalog.RoomsSelection.GetText(),
                Selected = true
            });
        }
        return list;
    }
}
