/*
 * Declares the contracts that services implement: drawing actions, configuration reads, model
 * factories, document events, confirmation dialogs, project trees, mapping builders, sessions and
 * version values. Only signatures and type relations live here. Some interfaces extend
 * IDisposable, IEquatable or each other, and the three enumerator interfaces let one object expose
 * its values both untyped and as T.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Tekla.Structures.Drawing;

public interface IUploadHandler
{
    void Handle(IColumnEditor editor, ObjectSelection selection, List<UploadFileHandler> handlers);
}

internal interface IPluginConfigReader
{
    /// <summary>
    /// Provides one typed getter per value kind, all keyed by PluginConfigKey. The signature does
    /// not enforce which getter fits which key.
    /// </summary>
    string GetString(PluginConfigKey key);
    bool GetBool(PluginConfigKey key);
    int GetInt(PluginConfigKey key);
    double GetDouble(PluginConfigKey key);
    IReadOnlyList<PluginVersionKey> GetProgramItems(CadProgram program);
}

internal interface IModelFactory
{
    UserGroupHolder CreateDrawingModel(DrawingSource source);
    UserProfile CreatePlanModel(PlanSource source);
    RecordKey CreateSheetModel(ProjectFile2 file);
    SectionModel CreateSectionModel(SectionSource source);
    FileUploadResponse CreateElevationModel(ElevationSource source);
    FileRecord CreateDetailModel(FileReference reference);
    DownloadInfo CreateViewModel(FileRequest request);
}

internal interface IDocumentEvents
{
    /// <summary>
    /// Handlers are detached by delegate equality, so remove one using the same target and method
    /// that were added.
    /// </summary>
    void AddDataChangedHandler(EventHandler<TransferEventArgs> handler);
    void RemoveDataChangedHandler(EventHandler<TransferEventArgs> handler);
    void AddVisibilityChangedHandler(EventHandler<bool> handler);
    void RemoveVisibilityChangedHandler(EventHandler<bool> handler);
    bool HasPendingChanges();
    TransferEventArgs GetTransferArgs(IntPtr handle);
    void Refresh();
}

internal interface IValueContainer
{
    object GetValue();
    void SetValue(object value);
}

internal interface IConfirmationService
{
    /// <summary>
    /// The result reaches the caller through the onConfirm or onClose callback rather than as a
    /// return value.
    /// </summary>
    void ShowConfirmation(string message, Action onConfirm);
    void ShowWarning(string message, Action onClose);
    void Close();
}

internal interface IDrawingActionRunner
{
    /// <summary>
    /// Takes the drawing handler and the drawing together with a name and a context, and reports
    /// the outcome as a bool.
    /// </summary>
    bool Run(DrawingHandler drawingHandler, Drawing drawing, string name, DrawingActionContext context);
}

internal interface IFileExporter
{
    void ExportFiles(List<string> filesToExport, PluginWeb_UploadExportSettings settings);
    bool CustomWindow(string title, List<string> files);
}

internal interface IEnumerableSource
{
    /// <summary>
    /// Untyped counterpart of ITypedEnumerable&lt;T&gt;.GetEnumerator. That method returns an
    /// IGenericEnumerator&lt;T&gt;, which is itself an IValueSource, so both paths yield a value
    /// source.
    /// </summary>
    IValueSource GetEnumerator2();
}

internal interface ITypedEnumerable<T> : IEnumerableSource
{
    IGenericEnumerator<T> GetEnumerator();
}

internal interface IGenericEnumerator<T> : IValueSource, IRefreshable
{
    /// <summary>
    /// Typed read of the current element, added on top of the IValueSource and IRefreshable
    /// members.
    /// </summary>
    T GetCurrent();
}

public interface IProjectService
{
    List<INode2> GetNodes();
    INode2 GetNode(LongId id);
    List<BoxFolderItem> GetEntries();
    IFeatureToggles GetRecord(long id);
    RecordInfo GetSettings();
    INode2 GetRoot();
    ProjectContext GetContext();
    LongId RenameNode(LongId id, string name);
    void DeleteNode(LongId id);
    IBoxOwner AddItems(long id, List<ConfigOptions> items);
    MemberAddResult AddMembers(long id, List<MemberInfo> members);
    void UpdateNode(LongId id, ItemLink link, List<ModelRecord2> records, long parentId);
    ItemUpdateResult UpdateItems(LongId id, List<ItemChange> changes);
    ItemRemoveResult RemoveItems(LongId id, List<long> ids);
}

internal interface IMappingEvaluator
{
    LayoutResult Evaluate(TextReplacer replacer, List<PluginSettings2> settings, List<LayoutGroup> groups, int index);
}

internal interface IFileMappingBuilder
{
    List<PluginWeb_LocalFileMappingData> BuildMappings(List<SourceItem> sources, List<RequestContext> contexts, List<ExportOptions2> files, List<FileDescriptor> otherItems);
    (List<ExportOptions2>, List<FileDescriptor>) SplitMappings(List<PluginWeb_LocalFileMappingData> mappings);
    List<ExportOptions2> GetFiles();
    List<FileDescriptor> GetOtherItems();
}

internal interface ILevelMappingBuilder
{
    List<PluginWeb_LevelMapping> BuildLevelMappings(List<SourceLevel> sourceLevels, List<ProfileData> targetLevels);
    StringBuilder BuildReport(List<PluginWeb_LevelMapping> mappings, List<ProfileData> targetLevels, List<KeyValuePair<string, double>> elevations);
}

/// <summary>
/// An interface, not a base class, so implementers supply all four properties and
/// GetPropertyIfExists.
/// </summary>
public interface PluginFileBase
{
    string NativeCadName { get; }
    string Title { get; }
    string FileName { get; }
    string NativeFileGuid { get; }
    PluginWeb_Property GetPropertyIfExists(LongId id);
}

/// <summary>
/// Extends IDisposable, so callers should wrap a session in a using block to make Dispose run after
/// Commit or on failure.
/// </summary>
public interface IDocumentEditSession : IDisposable
{
    void Apply(MessageFactory.LocalizedMessage message);
    void SetName(string name);
    void Commit();
    void SetReadOnly(bool readOnly);
}

internal interface ISessionContext : IDisposable
{
    ICalbedexClient GetClient();
    bool IsConnected();
    IPluginRuntime GetProfile();
    StatusInfo GetCurrentUser();
    void Connect();
    void Disconnect();
    bool IsAuthenticated();
    bool CanAccess(AccessRight right);
    string GetToken();
    /// <summary>
    /// The list is passed by ref, so the implementation may replace it. Callers must read the
    /// variable after the call rather than keep an earlier reference.
    /// </summary>
    void LoadCommands(ref List<CommandsBase> commands);
    IntPtr GetHandle();
}

public interface INode2
{
    LongId GetId();
    void SetId(LongId id);
    /// <summary>
    /// Name is a property, while every other member uses pairs of Get and Set methods.
    /// </summary>
    string Name { get; set; }
    string GetDescription();
    void SetDescription(string description);
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    bool IsVisible();
    void SetVisible(bool visible);
    long? GetParentId();
    void SetParentId(long? parentId);
    List<PluginFeature> GetTags();
    void SetTags(List<PluginFeature> tags);
    long? GetSourceId();
    void SetSourceId(long? sourceId);
    bool IsExpanded();
    void SetExpanded(bool expanded);
}

public interface IProjectView : IIdentifierProvider
{
    string GetProjectCode();
    List<ResourceKind> GetPhases();
    FieldKind GetFieldType();
    bool IsEditable();
    List<KeyValueStringString> GetProperties();
}

/// <summary>
/// Returns object, so callers must cast the result. The position and the two arrays are passed
/// separately.
/// </summary>
internal delegate object CallbackDelegate(Vector3 position, object[] arguments, float[] values);

public interface IProjectCatalog
{
    List<IProjectView> GetProjectInfos();
    int GetProjectIndex(LongId id);
    bool HasProjects();
    List<IModelSelectionState> GetTemplates();
}

internal interface IKeyedStore<TKey, TItem>
{
    TKey Load();
    void Save(TKey key, DrawingSelectionRequest<TItem> request);
    void SaveAll(ICollection<TItem> items);
    void Remove(TKey key);
}

/// <summary>
/// Extending IEquatable&lt;IVersion&gt; means implementers should keep Equals and GetHashCode
/// consistent, so that versions behave correctly in sets and dictionaries.
/// </summary>
internal interface IVersion : IEquatable<IVersion>
{
    string GetVersionText();
    IReadOnlyList<string> GetSegments();
    IVersion GetNext();
    IVersion GetPrevious();
    bool IsPrerelease();
}

public interface IColumnEditor
{
    void AddCustomColumn(PluginWeb_CustomColumn column);
    void ApplyChanges(IRibbonButtonProvider provider);
    void SetBusy(bool busy);
}

internal interface IViewController
{
    void ShowPanel(ElementNode node);
    void NavigateTo(string address);
}

internal interface IStringSetting
{
    string GetValue();
    void SetValue(string value);
}
