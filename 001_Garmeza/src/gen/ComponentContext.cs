using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Newtonsoft.Json;

/// <summary>
/// The state of one upload of an upload plug-in (UploadPluginBase.GetUploadState2): the project query, the files offered for
/// upload and the user's selection among them, the property handlers that fill in the files' properties, the upload settings
/// kept in the model, the folders, the mapping of local files to the files already uploaded, and the model's placement.
/// A plug-in creates it with CreateUploadContext; a subclass chooses the kind of upload settings (CreateFactory).
/// Several members have a second name: the callers were written against different versions of this class.
/// </summary>
public class ComponentContext
{
    private readonly UploadSettings uploadSettings;
    private readonly List<PluginWeb_File> files = new List<PluginWeb_File>();
    private readonly List<PluginWeb_File> selection = new List<PluginWeb_File>();
    private List<FilePropertyHandler> handlers = new List<FilePropertyHandler>();
    private List<CadModelFile> modelFiles = new List<CadModelFile>();
    private List<ExportRecord2> records = new List<ExportRecord2>();
    private List<PluginWeb_Folder> folders = new List<PluginWeb_Folder>();
    private readonly FileRegistry registry = new FileRegistry();
    private PluginWeb_UploadLayout layout = new PluginWeb_UploadLayout();
    private ViewSettings settings;
    private ImportResult importResult;
    private LongId folderId;
    private string activeBuildingName = string.Empty;
    private string logMessage;

    public ComponentContext()
    {
        uploadSettings = CreateFactory();
        Tracker = new SelectionTracker();
        ModelSelection = new ModelPlacementState(this);
    }

    /// <summary>The upload settings kept in the model; a plug-in may use its own kind.</summary>
    protected virtual UploadSettings CreateFactory()
    {
        return new UploadSettings();
    }

    /// <summary>The project and the page of its files that this upload works on; null until a project was chosen.</summary>
    public QueryOptions Query { get; set; }

    /// <summary>True once the local files were mapped to the uploaded ones (SetMapping).</summary>
    public bool IsMappingComplete { get; private set; }

    public List<string> LastUploadedFilesList { get; } = new List<string>();

    public SelectionTracker Tracker { get; }

    internal SelectionTracker CustomButtons => Tracker;

    public ModelPlacementState ModelSelection { get; }

    public IPayloadBuilder PayloadBuilder { get; set; }

    public UploadSettings UploadSettings => uploadSettings;

    internal UploadSettings Options => uploadSettings;

    internal UploadSettings ProjectNamingFormat => uploadSettings;

    internal UploadSettings Settings => uploadSettings;

    /// <summary>The levels the user created in this model (LevelMappingSync), kept with the upload settings.</summary>
    internal LevelStore StoredLevels => new LevelStore(uploadSettings);

    /// <summary>The files offered for upload.</summary>
    public List<PluginWeb_File> Files => files;

    public List<PluginWeb_File> FilesUpload => files;

    internal List<PluginWeb_File> filesMirror => files.ToList();

    /// <summary>The files the user chose to upload.</summary>
    public List<PluginWeb_File> Selection => selection;

    public bool HasSelection => selection.Count > 0;

    public void Initialize(ImportResult result, QueryOptions query, ViewSettings viewSettings)
    {
        importResult = result;
        Query = query;
        settings = viewSettings;
    }

    /// <summary>Starts over for another project page: forgets the files, the selection, the handlers and the mapping.</summary>
    public void Reset(QueryOptions query, ViewSettings viewSettings)
    {
        files.Clear();
        selection.Clear();
        handlers = new List<FilePropertyHandler>();
        modelFiles = new List<CadModelFile>();
        records = new List<ExportRecord2>();
        IsMappingComplete = false;
        Query = query;
        settings = viewSettings;
    }

    /// <summary>Reads the project summary of the chosen project page from the service, and offers the model's groups as files.</summary>
    public void Load(IPluginWebApi api, long skip, long take, ImportResult result)
    {
        if (Query == null)
        {
            Query = new QueryOptions();
        }
        Query.Skip = skip;
        Query.Take = take;
        importResult = result;
        files.Clear();
        files.AddRange((result?.GetGroups() ?? new List<ReportSection>()).Select(new FileUploadMapper().MapToFile));
        settings = api.GetProjectSummary(take, Query.GetTotalCount());
    }

    public ViewSettings GetSettings() => settings;

    public ViewSettings GetDefaultSettings() => new ViewSettings();

    /// <summary>The property handlers of the upload: those the layout offers.</summary>
    public List<FilePropertyHandler> CollectFileHandlers(FileListHolder holder, ViewSettings viewSettings, DataGateway gateway)
    {
        List<FilePropertyHandler> collected = holder?.Files() ?? new List<FilePropertyHandler>();
        if (viewSettings != null)
        {
            settings = viewSettings;
        }
        return collected.Where(handler => handler != null).ToList();
    }

    /// <summary>Keeps the handlers and lets each one fill in its property of the files.</summary>
    public void SaveHandlers(UploadPluginBase plugin, List<FilePropertyHandler> list)
    {
        handlers = list ?? new List<FilePropertyHandler>();
        foreach (FilePropertyHandler handler in handlers)
        {
            handler.ProcessFiles(plugin, files);
        }
    }

    public List<FilePropertyHandler> GetHandlers() => handlers;

    public FilePropertyHandler FindHandler(Predicate<FilePropertyHandler> match) => handlers.Find(match);

    /// <summary>The property definitions that the files carry (one per definition id), as the project's entries.</summary>
    internal List<IProjectEntry> GetPropertyEntries() => files
        .Where(file => file.Properties != null)
        .SelectMany(file => file.Properties)
        .GroupBy(property => (long)property.PropertyDefinitionMasterID)
        .Select(group => (IProjectEntry)PluginWeb_Property.ToPririLorProperty(group.First()))
        .ToList();

    internal FilePropertyHandler FindPropertyHandler(Predicate<FilePropertyHandler> match) => handlers.Find(match);

    internal FilePropertyHandler Find(Predicate<FilePropertyHandler> match) => handlers.Find(match);

    public List<FilePropertyHandler> FindHandlers(Predicate<FilePropertyHandler> match) => handlers.FindAll(match);

    public List<PluginWeb_File> GetFilesByType(Predicate<PluginWeb_File> match) => files.FindAll(match);

    public PluginWeb_File FindFileFromGuid(string guid) => files.FirstOrDefault(file => file.NativeFileGuid == guid);

    /// <summary>Drops the files that are neither a model group nor a drawing of the model read last.</summary>
    public void RemoveFilesNotInCurrentModel()
    {
        if (importResult == null)
        {
            return;
        }
        HashSet<string> known = new HashSet<string>(
            importResult.GetGroups().Select(group => group.Guid)
                .Concat(importResult.GetDocuments().Select(document => document.Guid)));
        files.RemoveAll(file => !known.Contains(file.NativeFileGuid));
        selection.RemoveAll(file => !known.Contains(file.NativeFileGuid));
    }

    /// <summary>Marks the given files as the ones being uploaded now.</summary>
    public void StartExport(List<PluginWeb_File> exported, string message)
    {
        selection.Clear();
        selection.AddRange(exported);
        LastUploadedFilesList.Clear();
        LastUploadedFilesList.AddRange(exported.Select(file => file.NativeFileGuid));
        logMessage = message;
    }

    public string GetLogMessage() => logMessage;

    public bool ValidateSelection() => selection.Count > 0 || files.Count > 0;

    internal void SetLayout(PluginWeb_UploadLayout value) => layout = value ?? new PluginWeb_UploadLayout();

    internal PluginWeb_UploadLayout GetTableSettings() => layout;

    public void SetFolders(List<PluginWeb_Folder> value) => folders = value ?? new List<PluginWeb_Folder>();

    public List<PluginWeb_Folder> GetFolders() => folders;

    public void SetFolderId(LongId value) => folderId = value;

    public LongId GetFolderId() => folderId;

    internal string GetFolderIdText() => folderId.ToString();

    internal string GetModelIdentifier() => uploadSettings.GetModelIdentifier();

    internal Dictionary<string, string> CloneSettings() => uploadSettings.CloneSettings();

    /// <summary>Removes, at every depth, the folders that hold the model's layers of an earlier upload ("ghost" layer folders have no name).</summary>
    public void RemoveGhostLayersFolder(List<PluginWeb_Folder> tree)
    {
        if (tree == null)
        {
            return;
        }
        tree.RemoveAll(folder => folder == null || string.IsNullOrWhiteSpace(folder.Name));
        foreach (PluginWeb_Folder folder in tree)
        {
            RemoveGhostLayersFolder(folder.Children);
        }
    }

    public void SetActiveBuildingName(string value) => activeBuildingName = value ?? string.Empty;

    public string GetActiveBuildingName() => activeBuildingName;

    /// <summary>Links between local files and uploaded files.</summary>
    public FileRegistry GetInternalDb() => registry;

    public List<CadModelFile> GetModelFiles() => modelFiles;

    public List<ExportRecord2> GetRecords() => records;

    public List<ExportRecord2> GetExportRecords() => records;

    /// <summary>Keeps the result of mapping the local files (model files) to the uploaded files (records).</summary>
    public void SetMapping(List<CadModelFile> mappedModelFiles, List<ExportRecord2> mappedRecords)
    {
        modelFiles = mappedModelFiles ?? new List<CadModelFile>();
        records = mappedRecords ?? new List<ExportRecord2>();
        IsMappingComplete = true;
    }

    /// <summary>
    /// Keeps only the levels (model files and uploaded records, by owner) that belong to a known section of the model
    /// (a drawing document or a model group). False when no building was chosen (scopeId, Query.Skip) or the model has no sections.
    /// </summary>
    public bool SyncLevels(object repository, long scopeId, IEnumerable<(string Guid, string Name, bool IsDocument)> sections, IEnumerable<(long Size, string Owner, bool IsRecord)> levels)
    {
        if (scopeId <= 0)
        {
            return false;
        }
        HashSet<string> known = new HashSet<string>(sections.Select(section => section.Guid));
        HashSet<string> kept = new HashSet<string>(levels.Where(level => level.Owner != null && known.Contains(level.Owner)).Select(level => level.Owner));
        records.RemoveAll(record => !kept.Contains(record.GetOwner()));
        modelFiles.RemoveAll(modelFile => !kept.Contains(modelFile.GetOwner()));
        return known.Count > 0;
    }

    /// <summary>The stored levels by guid, over the upload settings' entries.</summary>
    internal sealed class LevelStore
    {
        private readonly UploadSettings settings;

        internal LevelStore(UploadSettings settings)
        {
            this.settings = settings;
            if (settings.SettingEntries == null)
            {
                settings.SettingEntries = new Dictionary<string, ObjectCopy>();
            }
        }

        public Dictionary<string, ObjectCopy> Levels => settings.SettingEntries;

        public void AddLevel(string guid, ObjectCopy copy = null)
        {
            settings.SettingEntries[guid] = copy;
        }

        public void RemoveLevel(string guid)
        {
            settings.SettingEntries.Remove(guid);
        }
    }

    /// <summary>Where the model sits: the placement chosen among the model's attachments, written into the upload settings.</summary>
    public sealed class ModelPlacementState
    {
        private readonly ComponentContext owner;
        private PluginPlacement placement;
        private int attachmentCount;

        internal ModelPlacementState(ComponentContext owner)
        {
            this.owner = owner;
        }

        public PluginPlacement GetPlacement() => placement;

        public void Apply(PluginPlacement chosen, ImportResult result, UploadSettings target)
        {
            placement = chosen;
            attachmentCount = result?.GetAttachments()?.Count ?? 0;
            if (chosen != null && target != null && string.IsNullOrEmpty(target.GetModelIdentifier()))
            {
                target.SetModelIdentifier(chosen.Guid);
            }
        }

        /// <summary>Takes the placement again from the model read last (the user may have moved the base point).</summary>
        public void UpdateBoundBoxes()
        {
            List<PluginPlacement> attachments = owner.importResult?.GetAttachments();
            if (attachments == null || attachments.Count == 0)
            {
                return;
            }
            attachmentCount = attachments.Count;
            placement = attachments.FirstOrDefault(candidate => placement != null && candidate.Guid == placement.Guid) ?? placement;
        }

        public string MapToJson()
        {
            return JsonConvert.SerializeObject(new
            {
                model = owner.uploadSettings.GetModelIdentifier(),
                placement = placement?.Guid,
                startAnchor = placement == null ? null : new[] { placement.StartAnchor.X, placement.StartAnchor.Y, placement.StartAnchor.Z },
                attachments = attachmentCount
            });
        }
    }
}
