/*
 * Contracts for what the plugin asks of its host and project services: project, issue and view
 * calls, environment and login state, bounded values, property mapping, property items and host
 * events. Signatures only are declared here; results and failure behaviour come from the
 * implementations. ITeklaHost builds on IEnvironmentInfo and IUserProfile on IProjectIdProvider,
 * so an implementer must also supply the base members.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public interface IUserProfile : IProjectIdProvider
{
    string GetName();
    DateTime? GetLastUpdated();
    KeyValueStringString GetKeyValue();
}

public interface IProjectApi
{
    /// <summary>
    /// Most members identify a project by a long projectId; Open takes a string id instead, and
    /// GetRevision accepts a null revisionId.
    /// </summary>
    List<string> ListFileNames(long projectId, Token token);
    ItemLists GetFolder(long projectId, string folderId);
    List<Metadata> ListVersions(long projectId);
    ChunkInfo GetRevision(long projectId, long? revisionId);
    List<ProjectSummary> ListProjects();
    void Open(string id);
    void SaveCapture(string title, long projectId, string description, CaptureData data, DateTime timestamp, CaptureOptions options);
    IdentifiedItem2 GetIssue(long projectId, string issueId);
    List<IdentifiedItem2> ListIssues(long projectId);
    List<Metadata> ListVersionsByName(long projectId, string name);
    List<ServerEntry> ResolveLinks(long projectId, List<LayerInfo> layers);
    ItemListHolder CreateTask(string title, List<string> assignees, string description, long projectId, bool notify);
    ExportRecord2 GetComment(long projectId, string commentId);
    List<ExportRecord2> ListComments(long projectId, string referenceId);
    BuildingModel CreateView(long projectId, ViewOptions options, string name);
    BuildingModel UpdateView(long projectId, ViewState state);
    List<BoundingVolume> ListSheets(long projectId);
}

public interface IEnvironmentInfo
{
    string GetIdentifier();
    /// <summary>
    /// Fully qualified because the bare name would resolve to System.Environment, since the file
    /// imports System but not the RPC namespace.
    /// </summary>
    Calbedex.Plugins.Core.RPC.Environment GetEnvironment();
    bool IsConnected();
    bool IsLoggedIn();
    bool IsAvailable();
    bool CanRun(PluginModule module, bool showMessage);
    string GetUserName();
    string GetToken();
}

public interface IBoundedValue : INamedEntity
{
    Vector32 GetMinimum();
    Vector32 GetMaximum();
    double GetStep();
    bool IsEnabled();
}

internal interface IPropertyMappingProvider
{
    List<PluginWeb_File> GetMappingFiles();
    List<KeyValueRpc_IdString> GetSourceProperties();
    List<KeyValueRpc_IdString> GetTargetProperties();
    /// <summary>
    /// Looks up one property across several files at once, naming it both by string and by LongId,
    /// and returns string key-value pairs.
    /// </summary>
    List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileIds, string propertyName, LongId propertyId);
    List<KeyValueRpc_IdString> GetSavedMappings();
    List<KeyValueRpc_IdString> GetSavedUserInputMappings();
    bool RevertMappingToInitialState();
}

public interface IPropertyItem
{
    LongId GetKind();
    void SetKind(LongId kind);
    string Name { get; set; }
    string GetDescription();
    void SetDescription(string description);
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsRequired();
    void SetRequired(bool required);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    long? GetParentId();
    void SetParentId(long? parentId);
    List<PluginModule> GetChildren();
    void SetChildren(List<PluginModule> children);
    long? GetOrder();
    void SetOrder(long? order);
    bool IsExpanded();
    void SetExpanded(bool expanded);
}

internal interface IPropertyProvider<T> : IStateHolder, IRefreshable
{
    /// <summary>
    /// The new modifier marks this typed GetState as hiding a same-named member from a base
    /// interface; a call through the base type reaches that member, not this one, so an
    /// implementation has to supply both.
    /// </summary>
    new T GetState();
}

public interface ITeklaHost : IEnvironmentInfo
{
    PluginRegistry GetDocuments();
    IProjectServices GetSelection();
    ItemSource GetSettings();
    ServiceRegistry GetServices();
    /// <summary>
    /// Handlers come in Add and Remove pairs, so a subscriber keeps the delegate it added in order
    /// to pass it back when detaching.
    /// </summary>
    void AddDataChanged(EventHandler<StateChangedEventArgs> handler);
    void RemoveDataChanged(EventHandler<StateChangedEventArgs> handler);
    void AddClosed(EventHandler<EventArgs> handler);
    void RemoveClosed(EventHandler<EventArgs> handler);
    void AddStateChanged(EventHandler<StateEventArgs> handler);
    void RemoveStateChanged(EventHandler<StateEventArgs> handler);
    void Refresh();
    void Register(Message message);
    void Unregister(Message message);
    void Shutdown();
}

public interface IUploadableFile
{
    string NativeCadName { get; }
    string Title { get; }
    string FileName { get; }
    string NativeFileGuid { get; }
    PluginWeb_Property GetPropertyIfExists(LongId propertyId);
}
