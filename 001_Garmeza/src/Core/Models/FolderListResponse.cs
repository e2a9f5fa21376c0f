/*
 * Listing response carrying a list of folders.
 */
using System.Collections.Generic;

internal sealed class FolderListResponse : ListingBase {
    public List<Folder> Folders;
}
