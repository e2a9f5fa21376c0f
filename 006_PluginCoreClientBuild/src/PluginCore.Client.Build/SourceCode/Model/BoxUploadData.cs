/*
 * Data-transfer classes for the JSON-based box upload: property definitions and existing files
 * returned by GetUploadData, files and values sent for validation, mappings for new drawing ids,
 * and the commit payload. The enums carry explicit numbers, so the numeric values on the wire stay
 * fixed.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using Newtonsoft.Json;

namespace Calbedex.Plugins.Core.Client.Build.Models;

public class BoxData
{
    public List<BoxPropertyDefinition>? PropertyDefinitions { get; set; }

    public List<BoxFile>? ExistingFiles { get; set; }
}

public class BoxPropertyDefinition
{
    public RPC_ID PropertyId { get; set; }

    public string PropertyName { get; set; }

    public List<FileAssetType> RequiredForAssetTypes { get; set; }

    public PropertyType PropertyType { get; set; }

    public bool IsEditable { get; set; }

    /// <summary>
    /// ListOptions here, and ListValue below, use integer-keyed pairs, while the IBoxData
    /// interfaces expose string-keyed pairs.
    /// </summary>
    public List<KeyValueIntString>? ListOptions { get; set; }
}

public class BoxFile
{
    public RPC_ID PropertyTemplateInstanceId { get; set; }

    public string ExternalId { get; set; }

    public List<BoxPropertyValue>? Properties { get; set; }

    public string ExistingFileName { get; set; }

    public RPC_ID? MasterId { get; set; }
}

public class BoxPropertyValue
{
    public RPC_ID PropertyId { get; set; }

    public string? StringValue { get; set; }

    /// <summary>
    /// This date is read and written through CalbedexDateConverter instead of Newtonsoft's default
    /// date handling, so the converter sets its wire format.
    /// </summary>
    [JsonConverter(typeof(CalbedexDateConverter))]
    public DateTime? DateValue { get; set; }

    public KeyValueIntString? ListValue { get; set; }
}

public class BoxValidateFile
{
    public string DrawingExternalId { get; set; }

    public string FileName { get; set; }

    public RPC_ID? RevisionId { get; set; }

    public List<BoxPropertyValue>? PropertyValues { get; set; }
}

public class ValidateFilesResult
{
    public bool CausesError { get; set; }

    public bool CausesWarning { get; set; }

    public bool AllowUploadContinuation { get; set; }

    public List<ValidationResultLine> InvalidContents { get; set; }
}

public class BoxFileIdMapping
{
    public uint NewDrawingId { get; set; }

    public string DrawingExternalId { get; set; }
}

public class CommitUploadModel
{
    public List<CommitUploadCustomProperty> EditedDrawingsProperties { get; set; }

    public List<DeletedDrawingFile> DeletedDrawings { get; set; }

    public List<Rc05AttachmentInfo> FileIdsAndSizes { get; set; }

    public List<Rc01FolderDto> Rc01Folders { get; set; }
}

public class CommitUploadFile
{
    public RPC_ID DrawingId { get; set; }

    public string _3DExternalId { get; set; }
}

public class ValidateFileNameData
{
    public bool IsNewFile { get; set; }

    public string FileName { get; set; }

    public RPC_ID? DrawingId { get; set; }

    public List<BoxPropertyValue> PropertyValues { get; set; }
}

/// <summary>
/// Members start at 1, so an unset PropertyType field holds 0, which matches no member.
/// </summary>
public enum PropertyType
{
    Text = 1,
    Date = 2,
    List = 3,
    Folder = 4
}

/// <summary>
/// UnknownError is 0, so a default or unset RollbackResponse reads as an unknown error.
/// </summary>
public enum RollbackResponse
{
    UnknownError = 0,
    UploadInProgress = 1,
    UploadAlreadyCommitted = 2,
    RollbackSuccessful = 3
}
