/// <summary>
/// Extension method that copies a ModelRecord2 into a new UploadFileInfo. A null record gives null.
/// Properties is null when p.hea() returns null; otherwise each entry is converted with
/// MetadataMapper.eob.
/// </summary>
internal static class UploadModelMapper
{
    internal static UploadFileInfo ToUploadModel(this ModelRecord2 p)
    {
        if (p == null)
        {
            return null;
        }

        var result = new UploadFileInfo
                         {
                             BuildingModelID = p.tbp,
                             BuildingModelBaseID = p.tbq,
                             FolderID = p.tbr,
                             UploadLogID = p.tbs,
                             Filename = p.tbt,
                             Properties = p.hea()?.ConvertAll(MetadataMapper.eob),
                         };

        return result;
    }
}
