/*
 * Groups small upload-side helpers: a zip helper that streams files into archive entries, plain
 * holders for flags, per-file upload data and session state, an upload request shape, a collector
 * that records metadata values for lookup, and a factory that maps a building model view onto a
 * file descriptor. Only the zip helper has internal flow: AddFileToArchive opens both streams and
 * hands them to CopyStream.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

internal static class ZipArchiveHelper
{
  /// <summary>
  /// Copies in 16 KB reads until Read returns 0. It flushes dst once more than 4,000,000 bytes have
  /// been written since the last flush. For example, 245 full reads total 4,014,080 bytes, which
  /// triggers a flush and resets the count. There is no flush after the last chunk, so finishing
  /// the output is left to the caller or to disposal.
  /// </summary>
  public static void CopyStream(Stream src, Stream dst)
  {
    int count = 0;
    byte[] buffer = new byte[4096 * 4];

    int read;
    while ((read = src.Read(buffer, 0, 4096 * 4)) > 0)
    {
      dst.Write(buffer, 0, read);

      count += read;
      if (count > 4_000_000)
      {
        dst.Flush();
        count = 0;
      }
    }
  }

  /// <summary>
  /// The returned archive belongs to the caller, who must dispose it to write the zip directory.
  /// </summary>
  internal static ZipArchive CreateZipArchive(string targetZipFilePath) => ZipFile.Open(targetZipFilePath, ZipArchiveMode.Create);
  /// <summary>
  /// An absolute URI is stored under its AbsoluteUri form, and a relative one under its original
  /// text. Both streams are disposed when the method returns, which closes the entry before another
  /// can be added.
  /// </summary>
  internal static void AddFileToArchive(ZipArchive target, string sourceFilePath, Uri targetRelativePath, CompressionLevel compression)
  {
    using FileStream sourceFile = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read);
    using Stream targetEntryStream = target.CreateEntry(targetRelativePath.IsAbsoluteUri ? targetRelativePath.AbsoluteUri : targetRelativePath.OriginalString, compression).Open();

    CopyStream(sourceFile, targetEntryStream);
  }
}

/// <summary>
/// Holds one integer that is fixed at construction.
/// </summary>
public sealed class RowCounter
{
  private readonly int _value;
  public RowCounter(int value)
  {
    _value = value;
  }

  public int GetValue() => _value;
}

public sealed partial class DimensionCalculator
{
  private readonly int _width;
  private int _currentWidth;
  private int _currentHeight;
  public DimensionCalculator(int width, int length)
  {
    // Weighted sum of the two inputs; for example, width 2 and length 3 give 76 + 27 = 103.
    _width = 38 * width + 9 * length;
  }

  /// <summary>
  /// Fixed values map the stages to a number. The five grouped stages instead get 10 plus whatever
  /// GetWidth returns for that stage with 75. Any unlisted value falls through to 0.
  /// </summary>
  public int GetSizeForPaperType(PaperSize paperSize)
  {
    switch (paperSize)
    {
      case PaperSize.New:
        return 0;
      case PaperSize.Uploading:
        return 5;
      case PaperSize.Parsing:
      case PaperSize.UploadingCompleted:
      case PaperSize.ParsingCompleted:
      case PaperSize.ProCoDeo:
      case PaperSize.Finalized:
        return 10 + GetWidth(paperSize, 75);
      case PaperSize.Verifying:
        return 85;
      case PaperSize.Verified:
        return 90;
    }

    return 0;
  }

  public void IncrementWidth()
  {
    _currentWidth++;
  }

  public void IncrementHeight()
  {
    _currentHeight++;
  }
}

internal sealed class UploadFlags
{
  private bool _selected;
  private bool _locked;
  private string _label;


  public bool IsSelected()
  {
    return _selected;
  }

  public void SetSelected(bool value)
  {
    _selected = value;
  }

  public bool IsLocked()
  {
    return _locked;
  }

  public void SetLocked(bool value)
  {
    _locked = value;
  }

  public string GetLabel()
  {
    return _label;
  }

  public void SetLabel(string value)
  {
    _label = value;
  }
}

/// <summary>
/// UploadDataRequestFiles starts as null until it is assigned.
/// </summary>
internal sealed class UploadRequest : RequestBase<UploadResponse>
{
  public long ProjectID { get; set; }
  public long BuildingBaseID { get; set; }
  public List<RPC_UploadData_File> UploadDataRequestFiles { get; set; }
}

/// <summary>
/// All text and byte fields start null. Compression is off and priority is 0 until set.
/// </summary>
public sealed class FileUploadData
{
  #region Internals

  private string fileName = null;
  private byte[] fileBytes = null;
  private string contentType = null;
  private string checksum = null;
  private int chunkSize;
  private int chunkCount;
  private bool compressed = false;
  private int priority = 0;
  private string description = null;
  private FileStatus status;

  #endregion

  #region Getters / setters

  public string FileName
  {
    get { return fileName; }
    set { fileName = value; }
  }

  public byte[] FileBytes
  {
    get { return fileBytes; }
    set { fileBytes = value; }
  }

  public string ContentType
  {
    get { return contentType; }
    set { contentType = value; }
  }

  public string Checksum
  {
    get { return checksum; }
    set { checksum = value; }
  }

  public int ChunkSize
  {
    get { return chunkSize; }
    set { chunkSize = value; }
  }

  public int ChunkCount
  {
    get { return chunkCount; }
    set { chunkCount = value; }
  }

  public bool IsCompressed()
  {
    return compressed;
  }

  public void SetCompressed(bool value)
  {
    compressed = value;
  }

  public int Priority
  {
    get { return priority; }
    set { priority = value; }
  }

  public string Description
  {
    get { return description; }
    set { description = value; }
  }

  public FileStatus Status
  {
    get => status;
    set => status = value;
  }

  #endregion
}

/// <summary>
/// Stores every value it receives and ignores the mode. Duplicates are kept.
/// </summary>
internal sealed class NameFilter : IFileMetadataWriter
{
  private List<string> list = new List<string>();

  public NameFilter()
  {
  }

  public void WriteMetadata(OtpMode mode, string value)
  {
    list.Add(value);
  }

  public void WriteMetadataList(OtpMode mode, IEnumerable<string> values)
  {
    list.AddRange(values);
  }

  /// <summary>
  /// Performs a linear, case-sensitive search over every value written so far.
  /// </summary>
  public bool HasMetadata(string value)
  {
    return list.Contains(value);
  }
}

public sealed class SessionState2
{
  public UploadState State = new UploadState();

  public Dictionary<string, string> Properties = new Dictionary<string, string>();

  public List<UploadStream> Streams = new List<UploadStream>();

  public string Message = string.Empty;

  public SessionState2()
  {
  }

  /// <summary>
  /// State, properties and message are replaced with new objects, so anyone holding the old
  /// dictionary keeps its contents. Streams are disposed before the list is cleared, while the same
  /// list instance is kept.
  /// </summary>
  public void Reset()
  {
    State = new UploadState();
    Properties = new Dictionary<string, string>();
    Message = string.Empty;
    foreach (UploadStream stream in Streams)
    {
      stream.Dispose();
    }
    Streams.Clear();
  }
}

public sealed class FileDescriptor : FileDescriptorBase
{
  private string _path;
  private string _description;

  /// <summary>
  /// Endpoint, path and description are read through the building info with a null check, so they
  /// stay null when the source has none. The item count is parsed from the same settings that are
  /// copied.
  /// </summary>
  public static FileDescriptor FromSource(BuildingModelView source)
  {
    FileDescriptor descriptor = new FileDescriptor();
    descriptor.SetName(source.GetName());
    descriptor.SetId(source.GetId());
    descriptor.SetEndpoint(source.GetBuildingInfo()?.GetEndpoint());
    descriptor.SetVersion(source.GetVersion());
    descriptor.SetRevision(source.GetRevision());
    descriptor.SetSettings(source.GetSettings());
    descriptor.SetCategory(source.GetCategory());
    descriptor.SetPath(source.GetBuildingInfo()?.GetClientId());
    descriptor.SetKind(source.GetKind());
    descriptor.SetDescription(source.GetBuildingInfo()?.GetClientSecret());
    descriptor.SetItemCount(UploadSettingsDocument.ParseItemCount(source.GetSettings()));
    return descriptor;
  }

  public string GetPath()
  {
    return _path;
  }

  public void SetPath(string value)
  {
    _path = value;
  }

  public string GetDescription()
  {
    return _description;
  }

  public void SetDescription(string value)
  {
    _description = value;
  }
}
