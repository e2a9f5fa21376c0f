/*
 * Extends ListingBase with an upload-result list that starts empty.
 */
using System.Collections.Generic;

internal sealed class ValidationContext2 : ListingBase
{
    public List<UploadFileResult> ValidationResults { get; set; } = new List<UploadFileResult>();
}
