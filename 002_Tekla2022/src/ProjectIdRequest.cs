/*
 * A data contract that carries a single required ProjectId and is built on
 * RequestBase<UserGroupSet>.
 */
using System.Runtime.Serialization;

internal sealed class ProjectIdRequest : RequestBase<UserGroupSet>
{
    private long _projectId;

    [DataMember(IsRequired = true)]
    public long ProjectId
    {
        get => _projectId;
        set => _projectId = value;
    }
}
