/*
 * Plain data holders with public fields and no methods. Several extend ListingBase,
 * FileRequestBase or RequestBase<T> and add their own fields to the base members. No field has an
 * initializer, so every list and string starts as null and every number starts as zero until a
 * caller sets it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Calbedex.Plugins.Core.Shared.Models;

internal sealed class FolderTree : ListingBase
{
    public List<FolderRecord> Folders;
}

internal sealed class FolderRecord
{
    public long Id;
    /// <summary>
    /// Nullable, so a folder can carry no parent id, unlike its own Id.
    /// </summary>
    public long? ParentID;
    public string Name;
    public bool CanWrite;
    public List<long> RequiredDrawingMetadata;
    public List<long> RequiredModelMetadata;
}

internal sealed class FileEntry : FileRequestBase
{
    public string FileId;
    public string FileName;
    public DateTime UpdatedDate;
    public long DisciplineId;
}

internal sealed class ProjectRequest : RequestBase<LanguageTranslation>
{
    public long ProjectID;
}

public sealed class OptionalSelection
{
    public MessageFactory.IMessage Selection;
    /// <summary>
    /// Nullable, so a selection can exist without an index.
    /// </summary>
    public int? Index;
}

internal sealed class ProjectFolderRequest : RequestBase<FolderFileGroup>
{
    public long ProjectID;
    public long FolderID;
}

internal sealed class WindowBounds
{
    public double Left;
    public double Top;
    public double Width;
    public double Height;
    public bool IsMaximized;
}

internal sealed class ResponseHolder : ListingBase
{
    public ResponseCode ResponseEnum;
}

public sealed class DialogResultEventArgs : EventArgs
{
    /// <summary>
    /// IsConfirmed and IsCancelled are independent flags, so both can be true or both false.
    /// </summary>
    public bool IsConfirmed;
    public bool IsCancelled;
    public StatusInfo User;
    public string Message;
}

internal sealed class ItemGroups<T>
{
    /// <summary>
    /// Three separate lists. Nothing here stops an item from appearing in more than one of them.
    /// </summary>
    public List<T> Added;
    public List<T> Removed;
    public List<T> Unchanged;
}

public sealed class PluginSettingsData : Plugin_AbstractData
{
    public bool IsLocked;
    public bool IsEnabledForAll;
}

internal sealed class DownloadInfo : FileRequestBase
{
    public string DownloadUrl;
    public string FileName;
    public string NativeId;
    public long DisciplineId;
    public string CheckSum;
}

internal sealed class KeyValueSetting
{
    public string Key;
    public string Value;
    public bool IsRequired;
    public bool IsHiddenField;
}

internal sealed class DeferredInvocation
{
    public string TypeName;
    public string MethodName;
    /// <summary>
    /// Holds the reflection Method alongside the TypeName and MethodName strings, and nothing here
    /// keeps them consistent.
    /// </summary>
    public MethodBase Method;
    public object[] Arguments;
    public bool IsAsync;
}

internal sealed class ProjectResponse : ListingBase
{
    public UserProfile2 Project;
}

internal sealed class SelectionGroup
{
    public string Name;
    public List<TypeWrapper> Items;
    public bool IsEnabled;
    public bool IsDefault;
    public TypeWrapper Selected;
    public string Description;
}

internal sealed class ExportOptions
{
    public bool IsEnabled;
    public List<ModelRecord> Items;
    public List<ModelUploadRequest> Files;
    public string Label;
}
