/*
 * Extension method that copies three fields and three method results of a dataset into a new
 * UploadInfo. A null dataset gives null.
 */
using static BuildingApiClient;

#nullable disable
internal static class UploadInfoMapper
{
  public static UploadInfo ToUploadInfo(this Dataset dataset)
  {
    if (dataset == null)
      return (UploadInfo) null;
    return new UploadInfo()
    {
      UploadSlotGuid = dataset.tib,
      FileName = dataset.tic,
      FileExternalId = dataset.tid,
      GeometrySelection = dataset.qoc(),
      BoundingVolume = dataset.qoe(),
      DbeData = dataset.qog()
    };
  }
}
