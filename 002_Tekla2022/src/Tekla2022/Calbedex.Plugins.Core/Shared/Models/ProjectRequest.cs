/*
 * Request for a FileUploadResponse; ProjectId is marked required for data-contract serialization.
 */
using System.Runtime.Serialization;

internal sealed class ProjectRequest : RequestBase<FileUploadResponse>
{
    [DataMember(IsRequired=true)]
    public long ProjectId { get; set; }
}
