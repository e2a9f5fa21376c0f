using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using FluentValidation.Results;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Comments.Models;
using Calbedex.Plugins.Core.Comments.Models.Clash;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IAsyncProvider<T>
{
    Task<T> GetResultAsync();
}

internal interface IValueSource
{
    bool HasValue();
    object GetValue();
    void ResetValue();
}

internal interface ISerializer<T>
{
    string Serialize(T value);
    T Deserialize(object value);
}

internal interface IFileMetadataWriter
{
    void WriteMetadata(OtpMode mode, string value);
    void WriteMetadataList(OtpMode mode, IEnumerable<string> values);
    bool HasMetadata(string key);
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IFileClient
{
    ServiceDescriptor GetFile(string id);
    Task<ServiceDescriptor> GetFileAsync(string id, CancellationToken cancellationToken);
}

internal interface INode
{
    string GetName();
    INode GetParent(INode node);
    bool IsRoot();
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IItemListClient
{
    ICollection<ListItem> GetItems(string projectId, int? skip, int? take);
    Task<ICollection<ListItem>> GetItemsAsync(string projectId, int? skip, int? take, CancellationToken cancellationToken);
    ICollection<ListItem> SaveItems(string projectId, IEnumerable<ListItem> items, bool? overwrite);
    Task<ICollection<ListItem>> SaveItemsAsync(string projectId, IEnumerable<ListItem> items, bool? overwrite, CancellationToken cancellationToken);
    ServiceDescriptor GetItemById(string id);
    Task<ServiceDescriptor> GetItemByIdAsync(string id, CancellationToken cancellationToken);
}

public interface ICommentLocationPicker
{
    void SelectFile(string fileName);
    void SelectModel(BoxCommentLocationModel model);
    BoxCommentLocationModel GetModel();
    string GetScreenShot();
    bool CanCreate();
}

public interface IExtendedEntity : INamedEntity
{
    Vector3D GetPrimaryView();
    Vector3D GetSecondaryView();
    double GetScale();
    bool IsVisible();
}

public interface INamedEntity
{
    string Name { get; }
    string Guid { get; }
}

internal interface IPropertyMapper
{
    List<KeyValueRpc_IdString> DictionaryToKeyValueRpcList(Dictionary<string, string> values);
    bool TryValidateChanges(List<PluginWeb_PropertyChanges> changes, out List<ValidationResult> results);
    Dictionary<string, string> ToDictionary(List<KeyValueRpc_IdString> values);
    List<PropertyValueForFile> ToPropertyValues(List<PluginWeb_PropertyChanges> changes);
    bool AreEqual(Dictionary<string, string> first, Dictionary<string, string> second);
    List<LongId> GetDifferences(Dictionary<string, string> first, Dictionary<string, string> second);
    List<KeyValueRpc_IdString> ToKeyValueRpcList(List<UploadFileHandler> handlers);
    List<LongId> GetChanges(Dictionary<string, string> first, Dictionary<string, string> second);
}

internal interface ICommitter<TData, TState>
{
    void Commit(TData data);
    bool CanCommit(TData data);
    TState Initialize();
}

internal interface IFileUploader
{
    void UploadFile(byte[] data, string fileName, string contentType, string target);
    void UploadChunk(byte[] data, string fileName, string contentType, long offset, long totalLength, string target);
}

internal interface IEntityMapper
{
    UploadOptions MapB(UploadOptionsRequest request);
    AccessibleProjectsResponse MapBkf(AccessibleProjectsRequest request);
    ProjectHolder MapAfy(ProjectHolderRequest request);
    FolderTree MapBuildingModel(BuildingModelRequest request);
    LanguageTranslation MapOp(ProjectRequest request);
    ModelResponse MapAmo(ModelRequest request);
    RecentProjectState MapGl(RecentProjectRequest request);
    ProjectMessageResponse MapAjp(ProjectMessage request);
    UploadResponse MapIx(UploadRequest request);
    ProjectScopedResult MapProjectQuery(ProjectScopedQuery request);
    ProjectResponse MapProjectScopedRequest(ProjectScopedRequest request);
    ProjectInfo MapAra(ProjectFiles request);
    SettingsResponse MapAcz(SettingsRequest request);
    CatalogResponse MapCatalogRequest(CatalogRequest request);
    ResponseHolder MapBuildingModelsRequest(BuildingModelsRequest request);
    FolderFileGroup MapWm(ProjectFolderRequest request);
}

public interface IEntryPointProvider
{
    IPluginRuntime GetEntryPoint(ICalbedexClient client);
}

public interface IListConverter
{
    ItemCollection ConvertToItems(List<ItemBatch> batches);
    IdCollection ConvertToIds(List<long> ids);
}

public interface IStampedItem : IIdentifierProvider
{
    string GetLabel();
    DateTime? GetTimestamp();
    KeyValueStringString GetKeyValue();
}

public interface IPluginContext
{
    string GetHostName();
    Calbedex.Plugins.Core.RPC.Environment GetEnvironment();
    bool IsDevelopment();
    bool IsConnected();
    bool IsLoggedIn();
    bool SetModuleEnabled(PluginFeature feature, bool enabled);
    string GetUserName();
    string GetUserId();
}

public interface IWorkspaceService
{
    List<FMBuildingDto> GetWorkspaces();
    void SelectWorkspace(int index);
    bool IsWorkspaceValid(WorkspaceInfo workspace);
    WorkspaceSelection GetWorkspaceByIds(List<long> ids);
    List<ModelEntry> GetModelsByName(string name);
    ModelEntry GetModelByName(string name);
}

public interface IWebViewSession
{
    void AddLoadedHandler(EventHandler<EventArgs> handler);
    void RemoveLoadedHandler(EventHandler<EventArgs> handler);
    string GetCurrentUrl();
    IProjectService GetBridge();
    string GetTitle();
    string GetSource();
    List<KeyValuePair<string, INode2>> GetPostedMessages(out bool hasMore);
    void SetTimeout(long milliseconds);
    void SetTimeout(string value);
}

public interface IPluginWindow : IDisposable
{
    void AddClosedHandler(EventHandler handler);
    void RemoveClosedHandler(EventHandler handler);
    string GetWindowTitle();
    void ShowMessage(ProgramKind program, string message, ReportOptions options);
    void UseService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new();
    void Focus();
    void RegisterCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : CommandsBase;
    void Navigate(Uri uri);
    void Show();
    bool IsVisible();
    nint GetHandle();
    void SetHandle(nint handle);
}

public interface IModelSelectionState
{
    LongId? GetSelectedModel();
    void SetSelectedModel(LongId? modelId);
    List<IStampedItem> GetAvailableModels();
    string GetSelectionKey();
}

internal interface IWebViewBridge
{
    void RegisterScript(string name, Func<string, object[], string> handler, Action<Action> dispatcher);
    void Reload();
    void ShowMessageBox(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxKind kind, Action onClosed, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxRequest[] buttons);
    void ShowMessageBox(MessageBoxOptions options);
    void ShowMessageBoxModal(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxKind kind, Action onClosed, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxRequest[] buttons);
    TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxResult? ShowPrompt(string title, string message, string defaultValue, string okText, string cancelText);
    IDocumentEditSession GetCallback(MessageFactory.LocalizedMessage message);
    void SetCallback(MessageFactory.LocalizedMessage message);
    void SetInteractive(bool interactive, bool focus);
    void Close();
    DialogResultInfo ShowDialog(string title, string message, DialogButtons buttons, MessageIcon icon);
}

internal interface IBoxCommentView
{
    void BoxCommentShow(LongId commentId);
    void BoxCommentAdd();
}

internal interface IClashTestService
{
    List<ClashTestReferenceModel> GetTestReferences();
    void RunAllTests();
    ClashTestModel GetTest(string testName);
    List<ClashResultModel> GetResults(string testName, int skip, int take);
    void RenameTest(string oldName, string newName);
}

internal interface IRequestMapper
{
    ExportResult MapRequest(ExportOptions3 options, List<UploadStream> streams);
}

public interface IFeatureToggles
{
    bool IsCommentsEnabled();
    void SetCommentsEnabled(bool enabled);
    bool IsUploadEnabled();
    void SetUploadEnabled(bool enabled);
    bool IsClashEnabled();
    void SetClashEnabled(bool enabled);
}

internal interface IXmlResourceReader
{
    byte[] ReadBytes(XElement element, string name);
    System.IO.Stream ReadStream(XElement element, string name);
}

internal interface IUploadSession : ISessionContext, IDisposable
{
    FileCatalog GetUploadState();
    UploadQueue GetUploadQueue();
    DataGateway GetUploadOptions();
    Notifications GetUploadResults();
    bool TryStartUpload(string fileName, LongId folderId, object state, bool overwrite);
    void QueueFiles(List<PluginWeb_File> files);
}

public interface IPluginController
{
    void Attach(IPluginRuntime runtime);
    void Detach();
}

internal interface IAuthenticationService
{
    void AddLoginHandler(EventHandler<TransferEventArgs> handler);
    void RemoveLoginHandler(EventHandler<TransferEventArgs> handler);
    void AddStatusHandler(EventHandler<bool> handler);
    void RemoveStatusHandler(EventHandler<bool> handler);
    TransferEventArgs Login(string userName, Func<string, string> passwordProvider, nint ownerHandle, string server, Func<string, string> codeProvider);
    void Logout();
    NetworkCredential GetCredentials();
}

internal interface ILocalization
{
    Action<string, Exception> GetErrorHandler();
    void SetErrorHandler(Action<string, Exception> handler);
    Action<string> GetMessageHandler();
    void SetMessageHandler(Action<string> handler);
    string GetCurrentLanguage();
    void SetCurrentLanguage(string language);
    ConfigEntry GetEntry(string key);
    ConfigEntry GetOrAddEntry(string key, string defaultValue, Func<string, string, ConfigEntry> factory);
    string GetEntryValue(ConfigEntry entry);
}

public interface IIdentifierProvider
{
    LongId GetIdentifier();
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface IStorable<T> where T : class, IStorable<T>, new()
{
    void Store(EntityStoreBase store);
    void Restore(EntityStoreBase store);
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IItemClient
{
    ICollection<ItemDto> GetItems(string projectId, int? skip, int? take);
    Task<ICollection<ItemDto>> GetItemsAsync(string projectId, int? skip, int? take, CancellationToken cancellationToken);
    ICollection<ItemDto> SaveItems(string projectId, IEnumerable<ItemDto> items, bool? overwrite);
    Task<ICollection<ItemDto>> SaveItemsAsync(string projectId, IEnumerable<ItemDto> items, bool? overwrite, CancellationToken cancellationToken);
    ServiceDescriptor GetItemById(string id);
    Task<ServiceDescriptor> GetItemByIdAsync(string id, CancellationToken cancellationToken);
}

public interface IPluginRuntime : IPluginContext
{
    PluginConfig GetConfig();
    IServiceLocator GetSession();
    PluginNavigation GetNavigation();
    PluginServices GetServices();
    void AddStateHandler(EventHandler<DialogResultEventArgs> handler);
    void RemoveStateHandler(EventHandler<DialogResultEventArgs> handler);
    void AddReadyHandler(EventHandler<EventArgs> handler);
    void RemoveReadyHandler(EventHandler<EventArgs> handler);
    void AddErrorHandler(EventHandler<PluginErrorEventArgs> handler);
    void RemoveErrorHandler(EventHandler<PluginErrorEventArgs> handler);
    void Start();
    void Register(StatusInfo status);
    void Unregister(StatusInfo status);
    void Stop();
}

public interface IProjectDataProvider
{
    List<RequestContext> GetProjects();
    List<NamedItem> GetCategories();
    List<SourceItem> GetDisciplines();
    List<SegmentData> GetLayers();
    List<PluginSettings> GetSettings();
    List<PluginSettingsData> GetFiles();
    string GetDefaultProject();
    List<string> GetProjectNames();
    string GetValue(string key, string defaultValue);
    Dictionary<string, string> GetValues(string key);
    byte[] GetBytes(string key);
    List<RequestContext> GetProjectsByIds(List<string> ids);
    string GetProjectName(string id);
    Dictionary<Plugin_AbstractData, string> GetAbstractData();
}

public interface IRibbonButtonProvider
{
    PluginWeb_CustomButton GetButton();
    void SetButtonState(ObjectSelection selection, List<string> values);
}

internal interface IApiClientFactory
{
    IItemClient CreateItemClient(CredentialKind credentials);
    IFileApiClient CreateStatusClient(CredentialKind credentials);
    IDocumentClient CreateDocumentClient(CredentialKind credentials);
    IApiClient CreateUserClient(CredentialKind credentials);
    IFileClient CreateFileClient(CredentialKind credentials);
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IDocumentClient
{
    ICollection<DocumentDto> GetDocuments(string projectId, int? skip, int? take);
    Task<ICollection<DocumentDto>> GetDocumentsAsync(string projectId, int? skip, int? take, CancellationToken cancellationToken);
    ICollection<DocumentDto> SaveDocuments(string projectId, IEnumerable<DocumentDto> documents, bool? overwrite);
    Task<ICollection<DocumentDto>> SaveDocumentsAsync(string projectId, IEnumerable<DocumentDto> documents, bool? overwrite, CancellationToken cancellationToken);
    ICollection<DocumentDto> DeleteDocuments(string projectId, IEnumerable<string> ids);
    Task<ICollection<DocumentDto>> DeleteDocumentsAsync(string projectId, IEnumerable<string> ids, CancellationToken cancellationToken);
    ServiceDescriptor GetDocumentById(string id);
    Task<ServiceDescriptor> GetDocumentByIdAsync(string id, CancellationToken cancellationToken);
}

internal interface IViewStateProvider
{
    UploadSettings GetUploadSettings();
}
