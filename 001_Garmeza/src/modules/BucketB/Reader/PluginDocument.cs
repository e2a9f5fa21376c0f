/*
 * Gathers an upload session's identity, options and selected files into one object. Populate
 * copies values from the session and the component context, then builds a model-file list
 * (FileSet) and a drawing-file set (DisciplineSet) from the import result. Most members are plain
 * accessors over that state. GetCombinedItems, FindItemByKey and CollectTdaItems read both sets,
 * so they need Populate to have run first or they hit null. Subclasses extend the object through
 * LoadSegments, which runs only when animation is on, and OnPopulated, which runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Upload.RPC.Models;

public class PluginDocument
{
    private bool enabled = false;

    private string title;

    private string summary;

    /// <summary>
    /// Holds the session model's overwrite-existing flag and is passed to both entry builders.
    /// </summary>
    private bool visible;

    private long revision;

    private long fileSize;

    private long fileCount;

    private EnvironmentConfig context;

    private IFlagsHolder layout;

    private ViewSettings settings;

    /// <summary>
    /// Set by BuildFileSet to whether any file entry has asset type Model.
    /// </summary>
    private bool dirty = false;

    private EntryList fileSet;

    /// <summary>
    /// Set by BuildDisciplineSet to whether any drawing file is selected.
    /// </summary>
    private bool filtered = false;

    private ExportModel disciplineSet;

    private UploadSettings info;

    private List<DefaultRule> records;

    private string key;

    private LongId? startDate;

    private LongId? endDate;

    public IPayloadBuilder Document;

    private string tag;

    public List<ModelUploadSettings> Bodies = new List<ModelUploadSettings>();

    public List<ItemData> Segments = new List<ItemData>();

    /// <summary>
    /// LoadSegments replaces this through an out parameter instead of merging into it, so earlier
    /// entries are lost.
    /// </summary>
    public Dictionary<long, string> NameById = new Dictionary<long, string>();

    public Dictionary<string, string> MetadataByKey = new Dictionary<string, string>();

    public bool IsEnabled()
    {
        return this.enabled;
    }
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    public string Title
    {
        get
        {
            return this.title;
        }
        set
        {
            this.title = value;
        }
    }
    public string Summary
    {
        get
        {
            return this.summary;
        }
        set
        {
            this.summary = value;
        }
    }
    public bool IsVisible()
    {
        return this.visible;
    }
    public void SetVisible(bool value)
    {
        this.visible = value;
    }
    public long GetRevision()
    {
        return this.revision;
    }
    public void SetRevision(long value)
    {
        this.revision = value;
    }
    public long FileSize
    {
        get
        {
            return this.fileSize;
        }
        set
        {
            this.fileSize = value;
        }
    }
    public long FileCount
    {
        get
        {
            return this.fileCount;
        }
        set
        {
            this.fileCount = value;
        }
    }
    public EnvironmentConfig Context
    {
        get
        {
            return this.context;
        }
        set
        {
            this.context = value;
        }
    }
    public IFlagsHolder Layout
    {
        get
        {
            return this.layout;
        }
        set
        {
            this.layout = value;
        }
    }
    public ViewSettings GetSettings()
    {
        return this.settings;
    }
    public void SetSettings(ViewSettings value)
    {
        this.settings = value;
    }
    public bool IsDirty()
    {
        return this.dirty;
    }
    public void SetDirty(bool value)
    {
        this.dirty = value;
    }
    public EntryList FileSet
    {
        get
        {
            return this.fileSet;
        }
        set
        {
            this.fileSet = value;
        }
    }
    public bool IsFiltered()
    {
        return this.filtered;
    }
    public void SetFiltered(bool value)
    {
        this.filtered = value;
    }
    public ExportModel DisciplineSet
    {
        get
        {
            return this.disciplineSet;
        }
        set
        {
            this.disciplineSet = value;
        }
    }
    public T GetInfo<T>() where T : UploadSettings
    {
        // This is a direct cast, so a stored value that is not a T throws InvalidCastException,
        // and an unset value returns null.
        return (T)this.GetInfo2();
    }
    public UploadSettings GetInfo2()
    {
        return this.info;
    }
    public void SetInfo(UploadSettings value)
    {
        this.info = value;
    }
    public List<DefaultRule> Records
    {
        get
        {
            return this.records;
        }
        set
        {
            this.records = value;
        }
    }
    public string GetKey()
    {
        return this.key;
    }
    public void SetKey(string value)
    {
        this.key = value;
    }
    public LongId? GetStartDate()
    {
        return this.startDate;
    }
    public void SetStartDate(LongId? value)
    {
        this.startDate = value;
    }
    public LongId? GetEndDate()
    {
        return this.endDate;
    }
    public void SetEndDate(LongId? value)
    {
        this.endDate = value;
    }
    public string GetTag()
    {
        return this.tag;
    }
    private void SetTag(string value)
    {
        this.tag = value;
    }
    public ComponentInfo FindItemByKey(string key)
    {
        // The combined list is rebuilt on every call, and the result is the first item whose
        // native GUID equals key, or the default value when none matches.
        return this.GetCombinedItems().Find((ComponentInfo item) => item.GetNativeGuid() == key);
    }

    protected virtual void OnPopulated(ComponentContext context, IUploadSessionView session, ImportResult importResult, ViewSettings settings, IFlagsHolder layout) { }

    protected virtual void LoadSegments(ComponentContext context, ImportResult importResult)
    {
        // Segments, NameById and MetadataByKey are filled together by one call.
        this.Segments = HierarchyBuilder.BuildSegments(context, importResult, out this.NameById, out this.MetadataByKey);
    }

    public List<ComponentInfo> GetCombinedItems()
    {
        // File-set items come first, then discipline entries; adding to or removing from the
        // returned list leaves both sets unchanged.
        return this.FileSet.Items.Cast<ComponentInfo>().Concat(this.DisciplineSet.Entries.Cast<ComponentInfo>()).ToList();
    }

    public List<PropertyDraft> CollectTdaItems()
    {
        List<PropertyDraft> result = new List<PropertyDraft>();
        foreach (ComponentInfo item in this.GetCombinedItems())
        {
            // Items without a draft are skipped, so the result can be shorter than the combined
            // list.
            if (item.Draft != null)
            {
                result.Add(item.Draft);
            }
        }
        return result;
    }
    public void Populate(ComponentContext context, IUploadSessionView session, ImportResult importResult, ViewSettings settings, IFlagsHolder layout)
    {
        // Summary receives the session's auth token, and the session model supplies the revision,
        // the overwrite flag and the title.
        this.Summary = session.GetAuthToken();
        this.Context = session.GetSessionOptions();
        this.SetRevision(session.GetSessionStatus().GetModel().Revision);
        this.SetVisible(session.GetSessionStatus().GetModel().GetOverwriteExisting());
        this.Title = session.GetSessionStatus().GetModel().GetTitle();
        this.Layout = layout;
        this.SetSettings(settings);
        this.SetKey(context.GetModelIdentifier());
        this.SetInfo(context.UploadSettings);
        // ProjectId goes into FileCount and BuildingId into FileSize.
        this.FileCount = context.Query.ProjectId;
        this.FileSize = context.Query.BuildingId;
        this.Document = context.PayloadBuilder;
        // Both builders read IsVisible and BuildFileSet reads the settings, so these must be set
        // first.
        this.BuildFileSet(context, importResult);
        this.BuildDisciplineSet(context, importResult);
        // Segments are rebuilt only when animation is requested; otherwise they keep their earlier
        // or initial empty list.
        if (settings.GetAnimate())
        {
            this.LoadSegments(context, importResult);
        }
        // Runs last so that overrides see every field and both sets already filled.
        this.OnPopulated(context, session, importResult, settings, layout);
    }
    private void BuildFileSet(ComponentContext context, ImportResult importResult)
    {
        ArgumentGuards.ThrowIfNullOrEmpty<ReportSection>(importResult.GetGroups(), ResourceStrings.LookupString(-337320953), ResourceStrings.LookupString(-337320856));
        ArgumentGuards.ThrowIfNull<SelectionTracker>(context.Tracker, ResourceStrings.LookupString(-337320774), ResourceStrings.LookupString(-337320799));

        double clashDistance;
        Vector3D checkDirection;
        // The distance and direction are computed once and shared by every record built below.
        context.Tracker.ComputePosition(out clashDistance, out checkDirection);
        this.Records = PluginDocument.BuildRecords(importResult.GetGroups(), context.Files, clashDistance, checkDirection);

        this.FileSet = new EntryList();
        // Only selected files that report being models feed the file set, while drawings go to the
        // discipline set.
        List<PluginWeb_File> models = context.Selection.Where(file => file.IsModel()).ToList();
        List<Layer> csvData = importResult.GetRows();
        // A missing settings object counts as labels off.
        bool isSpatialModel = this.GetSettings()?.GetShowLabels() ?? false;
        this.FileSet.Items = PluginFileMapper2.BuildRecordEntries(models, importResult.GetGroups(), csvData, isSpatialModel, this.IsVisible());
        // This is false for an empty list and true as soon as one entry is a Model.
        this.SetDirty(this.FileSet.Items.Exists(file => file.AssetType == ViewKind.Model));
    }
    private static List<DefaultRule> BuildRecords(IReadOnlyList<ReportSection> sections, IReadOnlyList<PluginWeb_File> files, double distance, Vector3D direction)
    {
        List<DefaultRule> result = new List<DefaultRule>();
        foreach (ReportSection dataFormatsFile in sections)
        {
            // Each section takes the first context file with the same native GUID; when none
            // matches, null is passed to FromSection.
            PluginWeb_File model = files.FirstOrDefault(file => file.NativeFileGuid == dataFormatsFile.Guid);
            DefaultRule selectedFile = DefaultRule.FromSection(dataFormatsFile, model, distance, direction);
            result.Add(selectedFile);
        }
        return result;
    }
    private void BuildDisciplineSet(ComponentContext context, ImportResult importResult)
    {
        List<PluginWeb_File> drawingFiles = context.Selection.Where(file => file.IsDrawing()).ToList();
        // Exists with an always-true predicate is true exactly when the list is non-empty.
        this.SetFiltered(drawingFiles.Exists(file => true));

        this.DisciplineSet = new ExportModel();
        this.DisciplineSet.SetProperties(context.CloneSettings());

        this.DisciplineSet.Entries = PluginFileMapper2.BuildFileEntries(drawingFiles, importResult.GetDocuments(), context.GetInternalDb(), this.IsVisible());

        PluginWeb_DisciplineSelection discipline = context.UploadSettings.GetExportDiscipline();
        // A missing export discipline still sets both names, built from null parts.
        this.DisciplineSet.SetPrimary(new QualifiedName(discipline?.Discipline, discipline?.ConstantValueDiscipline));
        this.DisciplineSet.SetSecondary(new QualifiedName(discipline?.SubDiscipline, discipline?.ConstantValueSubDiscipline));
    }
}
