/*
 * Request contract with four required data members: project id, file id, file name and discipline
 * id. Its base class is typed on ExistingFileItem.
 */
using System.Runtime.Serialization;

internal sealed class UploadFileRequest : RequestBase<ExistingFileItem>
{
    [DataMember(IsRequired = true)]
    public long ProjectId { get; set; }
    [DataMember(IsRequired = true)]
    public string FileId { get; set; }
    [DataMember(IsRequired = true)]
    public string FileName { get; set; }
    [DataMember(IsRequired = true)]
    public long DisciplineId { get; set; }
}
