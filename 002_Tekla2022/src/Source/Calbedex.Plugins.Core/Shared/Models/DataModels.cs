/*
 * Plain data holders passed between plugin parts: file references, project and user listings,
 * selection state, page and frame layout, export settings, tree nodes and translations. None has
 * logic, and reference fields start as null until set, so readers check lists such as Items, Pages
 * or Translations before use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class SourceFileReference
{
    public string FileName;
    public string GUID;
    public long FolderID;
}

internal sealed class UserProjectAccess : ListingBase
{
    public List<UserAccount> AccessibleProjects;
}

internal sealed class SelectionState
{
    public string Name;
    public List<SourceModel> Items;
    public bool IsReadOnly;
    public bool IsRequired;
    /// <summary>
    /// Nothing ties Selected to Items; it may be null or an object not in the list.
    /// </summary>
    public SourceModel Selected;
    public string Description;
}

internal sealed class UserProjectState : ListingBase
{
    public long? LatestProjectID;
    public DateTime? LastLogProjectOpen;
}

internal sealed class KeyValueFlags
{
    public string Key;
    public string Value;
    public bool IsEnabled;
    public bool IsDefault;
}

internal sealed class MetadataNode
{
    public long ID;
    public long? ParentID;
    public string Name;
    public bool CanWrite;
    public List<long> RequiredDrawingMetadata;
    public List<long> RequiredModelMetadata;
}

public sealed class SelectionHolder
{
    public CommandFactory.IMessage Target;
    public int? Index;
}

internal sealed class PageLayoutSettings
{
    public string Path;
    public string Name;
    public string Format;
    public FrameSettings Bounds;
    public ViewportConfig Style;
}

public sealed class PluginDataItem : Calbedex.Plugins.Core.Shared.Models.Plugin_AbstractData
{
    public bool IsSelected;
    public bool IsIncluded;
}

internal sealed class FrameSettings
{
    public string Name;
    public string Description;
    public double X;
    public double Y;
    public double Width;
    public double Height;
    /// <summary>
    /// The edges and scale are nullable, so null marks a value not given and stays distinct from 0,
    /// while X, Y, Width and Height always hold a number.
    /// </summary>
    public double? Left;
    public double? Top;
    public double? Right;
    public double? Bottom;
    public double? Scale;
}

/// <summary>
/// A struct with reference fields: copying it copies the references, so both copies share one
/// Commands list and changes through either are seen by both.
/// </summary>
public struct SelectionBundle
{
    public IServiceClient Document;
    public DrawingRequest Source;
    public List<ServiceCommands> Commands;
}

internal sealed class UploadResponse : ListingBase
{
    public ResponseCode2 ResponseEnum;
}

internal sealed class ExportConfig
{
    public bool IsEnabled;
    public List<PageLayoutSettings> Pages;
    public List<ModelImportInfo> Layers;
    public string Title;
}

[Level(2)]
[ByteValue(0)]
internal sealed class TreeNode3
{
    public Point2 Start;
    public Point2 End;
    public long Id;
    public double Weight;
    public int Depth;
    public int Index;
    public int Order;
    public NodeCategory Category;
    /// <summary>
    /// Parent, Left, Right, Previous and Next are independent public fields; nothing here keeps a
    /// link and its back-link in step, so code that relinks a node must update both ends.
    /// </summary>
    public TreeNode3 Parent;
    public TreeNode3 Left;
    public TreeNode3 Right;
    public TreeNode3 Previous;
    public TreeNode3 Next;
    public TreeNode4 Data;
    public NodeOwner Owner;
    internal bool IsLeaf;
    internal NodeHandler Handler;
}

internal sealed class NameValuePair2
{
    public string Key;
    public string Value;
}

// InvocationRecord: built from 001_Garmeza/src/Core/Models/InvocationRecord.cs.

internal sealed class ProjectFileInfo : FileRequestBase
{
    public string FileId;
    public string FileName;
    public DateTime UpdatedDate;
    public long DisciplineId;
}

internal sealed class LanguageTranslation : ListingBase
{
    public string LanguageID;
    public string LanguageValue;
    public Dictionary<string, string> Translations;
}
