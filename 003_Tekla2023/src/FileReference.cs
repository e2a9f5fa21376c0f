/*
 * Request object naming a file by its id and the id of its project. Both members are marked
 * required for data contract serialization.
 */
using System.Runtime.Serialization;

internal sealed class FileReference : RequestBase<FileRecord>
{
    private string fileId;
    private long projectId;

    [DataMember(IsRequired = true)]
    public string FileId
    {
        get => fileId;
        set => fileId = value;
    }

    [DataMember(IsRequired = true)]
    public long ProjectId
    {
        get => projectId;
        set => projectId = value;
    }
}
