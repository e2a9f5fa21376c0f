/*
 * Groups a nullable folder id with the ProjectFile entries it holds. Either member may be null.
 */
using System.Collections.Generic;

internal sealed class FolderFileGroup : ListingBase
{
    private long? folderId;
    private List<ProjectFile> files;

    public long? FolderID
    {
        get => folderId;
        set => folderId = value;
    }

    public List<ProjectFile> Files
    {
        get => files;
        set => files = value;
    }
}
