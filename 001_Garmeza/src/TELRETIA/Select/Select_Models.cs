/*
 * Data model for a folder listing: optional folder ID and drawing-package files.
 */
using System;
using System.Collections.Generic;

internal sealed class FolderListing : ListingBase
{
    public Nullable<long> FolderID { get; set; }
    public List<DrawingPackageInfo> Files { get; set; }
}
