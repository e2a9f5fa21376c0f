/// <summary>
/// Request for a project's folders, answered with FolderListResponse.
/// </summary>
internal sealed class ProjectFoldersRequest : RequestBase<FolderListResponse> {
    public long ProjectID;
}
