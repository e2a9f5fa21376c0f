/// <summary>
/// Request for a folder by project and folder id, answered with FolderListing.
/// </summary>
internal sealed class FolderLookupRequest : RequestBase<FolderListing> {
    public long ProjectID;
    public long FolderID;
}
