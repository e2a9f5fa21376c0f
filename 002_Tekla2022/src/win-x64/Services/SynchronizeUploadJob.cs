/*
 * A request naming a project and building base, with a list of files to upload.
 */
using System.Collections.Generic;

internal sealed class UploadRequest2 : RequestBase<UploadBundle>
{
    public long ProjectID { get; set; }
    public long BuildingBaseID { get; set; }
    public List<BuildingInfo> UploadDataRequestFiles { get; set; }
}
