/*
 * Field-only data carriers with no behaviour of their own: model and file descriptors, request
 * classes tied to their response type through RequestBase<T>, view, layer and measurement values,
 * and abstract bases that declare file-building and entity-storage steps for subclasses to fill
 * in. Nothing here checks field values, so ranges, ordering and null handling rest with whoever
 * fills or reads these objects.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class ModelFileInfo
{
    public string ModelName;
    public string ModelGuid;
    public string ModelUrl;
}

internal sealed class ModelUploadRequest
{
    public string Title;
    public string Description;
    public string Discipline;
    public List<LayerInfo> Layers;
    public ModelUploadOptions Options;
}

internal sealed class BoxFileRecord
{
    public string FileName;
    public string GUID;
    public long FolderID;
}

/// <summary>
/// The generic argument names the response this request expects;
/// IEntityMapper.MapProjectScopedRequest turns this request into that ProjectResponse.
/// </summary>
internal sealed class ProjectScopedRequest : RequestBase<ProjectResponse>
{
    public long ProjectID;
}

/// <summary>
/// Nothing here orders the edges, so callers must not assume Left is less than Right or which of
/// Top and Bottom is larger.
/// </summary>
internal sealed class ViewRectangle
{
    public double Left;
    public double Top;
    public double Right;
    public double Bottom;
}

/// <summary>
/// As a struct it is copied when passed, for example into IPluginWindow.ShowMessage; ShowDialog
/// being nullable keeps an unset value apart from false.
/// </summary>
public struct ReportOptions
{
    public Action<string, Exception> ErrorCallback;
    public bool? ShowDialog;
    public Uri HelpUrl;
}

internal sealed class FileUploadResponse : FileRequestBase
{
    public List<FileEntry> FileResponses;
}

internal sealed class NameValuePair
{
    public string Name;
    public string Value;
}

/// <summary>
/// BuildFile produces a PluginWeb_File, and ApplyOptions and AssignFolder each take such a file;
/// folderId is nullable, so implementations must cope with no folder being given.
/// </summary>
internal abstract class FileBuilderBase<TSource, TOptions>
{
    public abstract PluginWeb_File BuildFile(TSource source);
    public abstract void ApplyOptions(PluginWeb_File file, TOptions options);
    public abstract void AssignFolder(PluginWeb_File file, IProjectCatalog catalog, LongId? folderId);
}

internal sealed class ProjectScopedQuery : RequestBase<ProjectScopedResult>
{
    public long ProjectID;
}

/// <summary>
/// A struct holding references: a copy shares the same View and Annotations list, so changing the
/// list through one copy shows in all.
/// </summary>
public struct ViewSessionState
{
    public IPluginWindow View;
    public UploadSettings Viewpoint;
    public List<CommandsBase> Annotations;
}

/// <summary>
/// The constraints match IStorable&lt;T&gt;, whose Store and Restore receive this store; new() lets
/// Load create a T, and Refresh takes ref so an implementation may replace the caller's instance.
/// </summary>
internal abstract class EntityStoreBase
{
    public abstract void Register<T>(IValueContainer container) where T : class, IStorable<T>, new();
    public abstract T Load<T>() where T : class, IStorable<T>, new();
    public abstract void Refresh<T>(ref T value) where T : class, IStorable<T>, new();
}

internal sealed class ViewChangedEventArgs : EventArgs
{
    public bool IsMoved;
    public bool IsZoomed;
}

internal sealed class MeasurementSettings
{
    public string Unit;
    public List<string> Tags;
    /// <summary>
    /// Null means the limit is not set, which stays distinct from a limit of 0.
    /// </summary>
    public double? MinValue;
    public double? MaxValue;
    public double? Step;
    public double? Tolerance;
}

internal sealed class BuildingModelsRequest : RequestBase<ResponseHolder>
{
    public long ProjectID;
    public List<long> BuildingModelIds;
}

internal sealed class AccessibleProjectsResponse : ListingBase
{
    public List<UserProfile2> AccessibleProjects;
}

/// <summary>
/// Colour channels and transparency are plain ints with no range enforced here.
/// </summary>
internal sealed class LayerInfo
{
    public string Name;
    public double Elevation;
    public int Red;
    public int Green;
    public int Blue;
    public int Transparency;
    public double Width;
    public double Height;
}

internal sealed class ModelStatistics
{
    public string ModelName;
    public string ModelGuid;
    public double MinX;
    public double MinY;
    public double MaxX;
    public double MaxY;
    /// <summary>
    /// X and Y bounds are always present, while Z bounds and the counts are nullable and may be
    /// absent.
    /// </summary>
    public double? MinZ;
    public double? MaxZ;
    public double? ElementCount;
    public double? TriangleCount;
    public double? FileSize;
}

internal sealed class PluginSettings2
{
    public string Title;
    public List<LayoutGroup> Modules;
    public bool IsEnabled;
    public bool IsVisible;
    public DisplayItem Mode;
    public string Language;
    public bool ShowHelp;
    public bool ShowTips;
}

internal sealed class ConfigEntry
{
    public string Key;
    public string Value;
}

internal sealed class LanguageTranslation : ListingBase
{
    public string LanguageID;
    public string LanguageValue;
    public Dictionary<string, string> Translations;
}

internal sealed class BuildingModelRequest : RequestBase<FolderTree>
{
    public long ProjectID;
}

internal sealed class ModelRecord
{
    public string Name;
    public string Guid;
    public string Path;
    public ModelStatistics Statistics;
    public MeasurementSettings Settings;
}

[Version(2)]
[Schema(0)]
internal sealed class TreeNode
{
    public Element2 Key;
    public Element2 Label;
    public long Id;
    public double Weight;
    public int Depth;
    public int Index;
    public int Count;
    public PlacedElement Kind;
    /// <summary>
    /// Parent, child and sibling links form a doubly linked tree; changing one link without its
    /// reverse (for example NextSibling without PreviousSibling) leaves traversal inconsistent.
    /// </summary>
    public TreeNode Parent;
    public TreeNode FirstChild;
    public TreeNode NextSibling;
    public TreeNode PreviousSibling;
    public TreeNode LastChild;
    public HalfEdge Edge;
    public PendingEdge Metadata;
    internal bool IsExpanded;
    internal TreeNodeStatus Status;
}

internal sealed class RecentProjectState : ListingBase
{
    /// <summary>
    /// Null in either field means no value is recorded, not zero or a minimum date.
    /// </summary>
    public long? LatestProjectID;
    public DateTime? LastLogProjectOpen;
}
