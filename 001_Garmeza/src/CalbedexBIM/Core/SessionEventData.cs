using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using CalbedexShared.RPC;

/// <summary>
/// The signed-in session's project data on the Calbedex service: projects, folders, the recent-projects state and the
/// project's settings, read and written through the service's XML commands (one command per member, named after it).
/// </summary>
internal sealed class SessionEventData : BaseClient, IProjectRepository
{
    private readonly string accessToken;
    private readonly CadProgram program;
    private readonly LongId project;

    public SessionEventData(string serviceUrl, string accessToken, CadProgram program, LongId project) : base(serviceUrl, false)
    {
        this.accessToken = accessToken;
        this.program = program;
        this.project = project;
    }

    private CommandBuilder Command(string name)
    {
        return new CommandBuilder(name, 1)
            .AddArgumentSimple("accessToken", this.accessToken)
            .AddArgumentSimple("program", this.program.ToString())
            .AddArgumentSimple("projectId", this.project.GetValue());
    }

    public List<IPluginItem> GetItems() => (SendCommand<List<UserProfile>>(Command("GetItems")) ?? new List<UserProfile>()).Select(profile => profile.ToUserModel()).ToList();

    public IPluginItem GetItem(LongId id) => SendCommand<UserProfile>(Command("GetItem").AddArgumentSimple("id", id.GetValue()))?.ToUserModel();

    public List<ItemModel> GetItemModels() => (SendCommand<List<Folder>>(Command("GetItemModels")) ?? new List<Folder>()).Select(ItemMapper.MapItem).ToList();

    public IFlagsHolder GetFlags(long id) => SendCommand<EntityBase>(Command("GetFlags").AddArgumentSimple("id", id));

    public ConfigPayload GetConfig() => SendCommand<ConfigPayload>(Command("GetConfig"));

    public IPluginItem GetRootItem() => SendCommand<UserProfile>(Command("GetRootItem"))?.ToUserModel();

    public Snapshot GetSnapshot() => SendCommand<RecentProjectsState>(Command("GetSnapshot"))?.ToProjectInfo();

    public LongId CreateItem(LongId parentId, string name) => SendCommand<long>(Command("CreateItem").AddArgumentSimple("parentId", parentId.GetValue()).AddArgumentSimple("name", name));

    public void DeleteItem(LongId id) => SendCommandXml(Command("DeleteItem").AddArgumentSimple("id", id.GetValue()));

    public DrawingSet GetDrawingSet(long projectId, List<DrawingSetItem> items) => SendCommand<DrawingSet>(Command("GetDrawingSet").AddArgumentSimple("id", projectId).AddArgument("items", items));

    public BoundsCheckResult GetBounds(long projectId, List<BoundedItem> items) => SendCommand<BoundsCheckResult>(Command("GetBounds").AddArgumentSimple("id", projectId).AddArgument("items", items));

    public void ExportFolders(LongId id, SnapshotRoot root, List<BuildingModelSource> sources, long projectId) => SendCommandXml(Command("ExportFolders").AddArgumentSimple("id", id.GetValue()).AddArgument("root", root).AddArgument("sources", sources).AddArgumentSimple("targetProjectId", projectId));

    public QueryParameters BuildQuery(LongId id, List<ValueHolder> values) => SendCommand<QueryParameters>(Command("BuildQuery").AddArgumentSimple("id", id.GetValue()).AddArgument("values", values));

    public Category GetCategory(LongId id, List<long> ids) => SendCommand<Category>(Command("GetCategory").AddArgumentSimple("id", id.GetValue()).AddArgument("ids", ids));
}

/// <summary>
/// The documents and export records of one operation on the Calbedex service, read through the service's XML commands.
/// </summary>
internal sealed class LogMessage : BaseClient, IProjectStore
{
    private readonly string accessToken;
    private readonly string operation;
    private int pageSize = 100;

    public LogMessage(string accessToken, string serviceUrl, string operation, string commandPrefix) : base(serviceUrl, commandPrefix, false)
    {
        this.accessToken = accessToken;
        this.operation = operation;
    }

    private CommandBuilder Command(string name)
    {
        return new CommandBuilder(name, 1)
            .AddArgumentSimple("accessToken", this.accessToken)
            .AddArgumentSimple("operation", this.operation);
    }

    public List<Document> GetDocuments() => SendCommand<List<Document>>(Command("GetDocuments").AddArgumentSimple("pageSize", this.pageSize)) ?? new List<Document>();

    public void SetPageSize(int pageSize) => this.pageSize = pageSize;

    public bool Matches(SelectionCriteria criteria) => SendCommand<bool>(Command("Matches").AddArgument("criteria", criteria));

    public SubmitState Submit(List<long> ids) => SendCommand<SubmitState>(Command("Submit").AddArgument("ids", ids));

    public List<ExportRecord> GetExportRecords(string path) => SendCommand<List<ExportRecord>>(Command("GetExportRecords").AddArgumentSimple("path", path)) ?? new List<ExportRecord>();

    public ExportRecord GetExportRecord(string id) => SendCommand<ExportRecord>(Command("GetExportRecord").AddArgumentSimple("id", id));
}
