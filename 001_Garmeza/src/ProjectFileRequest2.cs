/*
 * Request carrying a file id and a project id, both marked required for data-contract
 * serialization, with FileReference as its base's type argument.
 */
using System.Runtime.Serialization;

internal sealed class ProjectFileRequest2 : RequestBase<FileReference>
{
    private string _fileId;
    private long _projectId;

    [DataMember(IsRequired = true)]
    public string FileId
    {
        get { return _fileId; }
        set { _fileId = value; }
    }

    [DataMember(IsRequired = true)]
    public long ProjectId
    {
        get { return _projectId; }
        set { _projectId = value; }
    }
}
