/*
 * Extension method copying a Dataset into a new UploadInfo, three values from its properties and
 * three from its getters; a null dataset maps to null.
 */
using static BuildingApiClient;

#nullable disable
internal static class UploadInfoMapper
{
  public static UploadInfo ToUploadInfo(this Dataset dataset)
  {
    if (dataset == null)
      return null;
    return new UploadInfo()
    {
      UploadSlotGuid = dataset.UploadSlotGuid,
      FileName = dataset.FileName,
      FileExternalId = dataset.FileExternalId,
      GeometrySelection = dataset.GetGeometrySelection(),
      BoundingVolume = dataset.GetBoundingVolume(),
      DbeData = dataset.GetDbeData()
    };
  }
}
