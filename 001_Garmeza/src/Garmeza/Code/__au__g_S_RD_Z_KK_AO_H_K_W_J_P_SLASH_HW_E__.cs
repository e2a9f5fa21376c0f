/*
 * Request that carries a required file id and a required project id and is typed to ResponseType.
 */
using System.Runtime.Serialization;

internal sealed class ProjectFileRequest : RequestBase<ResponseType>
{
    [DataMember(IsRequired = true)]
    public string FileId { get; set; }

    [DataMember(IsRequired = true)]
    public long ProjectId { get; set; }
}
