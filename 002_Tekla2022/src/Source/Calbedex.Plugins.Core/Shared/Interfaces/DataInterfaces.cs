/*
 * Declares the contracts the plugin core codes against: record views, value holders, upload
 * mapping, XML attachment reading, event handling, model conversion and mapping, storage writing,
 * async results, report building, and read access to files and project data. Only signatures
 * appear here, so call order and shared state are left to each implementer.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Comments.Models.Clash;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// FindExistingView yields the TView that ApplyVisualState and ApplyCamera take back, and the
/// change arguments share TItem with ApplyItems, so one implementer ties views and items together.
/// </summary>
internal interface IRecordStore<TView, TItem>
{
    TView FindExistingView();
    void ApplyVisualState(TView view, ItemChangeArgs<TItem> args);
    void ApplyItems(ICollection<TItem> items);
    void ApplyCamera(TView view);
}

internal interface IStringValueHolder
{
    string GetValue();
    void SetValue(string value);
}

internal interface IUploadMapper
{
    /// <summary>
    /// CreateMappings merges files, users, records and export records into one mapping list, and
    /// SplitMappings returns the record and export-record lists as a tuple, the two types
    /// CreateMappings took in.
    /// </summary>
    List<PluginWeb_LocalFileMappingData> CreateMappings(List<FileEntry2> files, List<PluginSettings4> users, List<Record> records, List<ExportRecord> exportRecords);
    (List<Record>, List<ExportRecord>) SplitMappings(List<PluginWeb_LocalFileMappingData> mappings);
    List<Record> GetRecords();
    List<ExportRecord> GetExportRecords();
}

// IClashTestService: built from 001_Garmeza/src/Core/Clash/IClashTestService.cs (this copy had no users).

internal interface IXmlResourceReader
{
    /// <summary>
    /// Both attachment readers locate content by element and name; this one returns all of it as
    /// bytes, while OpenAttachmentStream hands back a Stream to read from.
    /// </summary>
    byte[] ReadBinaryAttachment(XElement element, string name);
    Stream OpenAttachmentStream(XElement element, string name);
}

// ICommitHandler<,>: built from 001_Garmeza/src/Core/Interfaces/ICommitHandler.cs (same interface).

internal interface IEventSink
{
    void HandleEvent(XmlElementNode node);
    void Notify(string message);
}

internal interface IResultProvider
{
    IStateHolder GetResult();
}

internal interface IModelConverter
{
    UserGroupSet ConvertAnf(ProjectIdRequest request);
    UserProfile ConvertApw(ViewInput input);
    ListResult ConvertVq(UploadFileRecord3 record);
    ExistingFileItem ConvertAko(UploadFileRequest request);
    FileUploadResponse ConvertAme(ProjectRequest request);
    FileResource ConvertBti(ClashInput input);
    FileDownloadRequest ConvertGe(ElementInput input);
}

// IFileUploader: built from 001_Garmeza/src/IFileUploader.cs (same interface).

internal interface IStorageWriter
{
    /// <summary>
    /// Saving is keyed by StorageCategory, but Exists checks a plain string key, so the two are not
    /// addressed the same way.
    /// </summary>
    void SaveItem(StorageCategory category, string value);
    void SaveItems(StorageCategory category, IEnumerable<string> values);
    bool Exists(string key);
}

internal interface IAsyncProvider<T>
{
    /// <summary>
    /// Callers await the returned Task&lt;T&gt; to get the value.
    /// </summary>
    Task<T> GetResultAsync();
}

internal interface IModelMapper
{
    UploadOptions2 MapSiteRights(SiteRightsContext context);
    UserProjectAccess MapProjectQuery(ProjectQuery query);
    FolderResult MapFolder(FolderInput input);
    FolderContainer MapProjectRequest(ProjectIdFolderRequest request);
    LanguageTranslation MapLanguage(ProjectLanguageRequest request);
    LanguageResult MapDocument(ProjectDocument document);
    UserProjectState MapSettings(SettingsInput input);
    UploadLogRecord MapExport(ExportInput input);
    UploadBundle MapUpload(UploadRequest2 request);
    ReportOutcome MapProjectData(ProjectDataRequest request);
    ProjectHolder MapProjectId(ProjectIdRequest2 request);
    ValidationReport MapValidation(UploadRequest3 request);
    FlowOptions MapDetail(DetailQuery query);
    ValidationContainer MapDocumentInput(DocumentInput input);
    UploadResponse MapBuildingModels(BuildingModelsRequest request);
    FolderProjectResponse MapFolderProject(FolderProjectRequest request);
}

internal interface IReportBuilder
{
    ReportResult BuildReport(ReferenceExpander expander, List<UploadRequest> uploads, List<LoadRequest> loads, int count);
}

/// <summary>
/// IFileRepository and IProjectDataProvider are public, unlike the internal interfaces here, so
/// code outside this assembly can see them.
/// </summary>
public interface IFileRepository
{
    List<ModelInfo> GetModels();
    /// <summary>
    /// SetPageSize returns nothing, so any effect it has lives in the implementer's state.
    /// </summary>
    void SetPageSize(int pageSize);
    bool HasItem(ItemFilter filter);
    /// <summary>
    /// Lookup by ids returns one SearchResult, FindByName a list, and FindOne a single ModelRecord.
    /// </summary>
    SearchResult FindByIds(List<long> ids);
    List<ModelRecord> FindByName(string name);
    ModelRecord FindOne(string name);
}

public interface IProjectDataProvider
{
    List<PluginSettings4> GetUsers();
    List<GroupRecord> GetGroups();
    List<FileEntry2> GetFiles();
    List<BasePointInfo> GetViews();
    List<PluginSettings> GetModels();
    List<PluginDataItem> GetPluginData();
    string GetProjectName();
    List<string> GetPropertyNames();
    string GetPropertyValue(string fileId, string propertyName);
    /// <summary>
    /// GetPropertyValue reads one property of one file; GetPropertyMap returns every property of
    /// that file, keyed by name.
    /// </summary>
    Dictionary<string, string> GetPropertyMap(string fileId);
    byte[] GetBinary(string fileId);
    List<PluginSettings4> GetUsersByIds(List<string> ids);
    string ResolveValue(string key);
    Dictionary<Calbedex.Plugins.Core.Shared.Models.Plugin_AbstractData, string> GetDataIndex();
}

/// <summary>
/// Holds an untyped object, so callers must cast what GetObject returns.
/// </summary>
internal interface IObjectHolder
{
    object GetObject();
    void SetObject(object value);
}
