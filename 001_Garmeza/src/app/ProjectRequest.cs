/*
 * Request carrying a project ID, marked as a required data-contract member, whose response type is
 * FileResponseBatch.
 */
using System.Runtime.Serialization;

/// <summary>
/// プロジェクト指定のリクエスト
/// </summary>
internal sealed class ProjectRequest : RequestBase<FileResponseBatch>
{
    // プロジェクトID
    private long projectId;

    /// <summary>
    /// プロジェクトID
    /// </summary>
    [DataMember(IsRequired = true)]
    public long ProjectId
    {
        get
        {
            return projectId;
        }
        set
        {
            projectId = value;
        }
    }
}
