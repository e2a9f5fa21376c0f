using System.Runtime.Serialization;

/// <summary>
/// A request with the project id and file id.
/// </summary>
internal sealed class FileRequest : RequestBase<DownloadInfo>
{
    [DataMember(IsRequired = true)]
    public string FileId { get; set; }

    [DataMember(IsRequired = true)]
    public long ProjectId { get; set; }
}
