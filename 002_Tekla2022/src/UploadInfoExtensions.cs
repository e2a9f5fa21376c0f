/// <summary>
/// Maps a PublishRequest onto a BuildingApiClient.UploadInfo. It copies the target, name and
/// source, and fills the geometry selection, bounding volume and data from the request's header,
/// footer and payload. A null request yields null.
/// </summary>
internal static class UploadInfoExtensions
{
    public static BuildingApiClient.UploadInfo ToUploadInfo(this PublishRequest modelDataTransfer)
    {
        if (modelDataTransfer == null) { return null; }
        return new BuildingApiClient.UploadInfo()
        {
            UploadSlotGuid = modelDataTransfer.Target,
            FileName = modelDataTransfer.Name,
            FileExternalId = modelDataTransfer.Source,
            GeometrySelection = modelDataTransfer.GetHeader(),
            BoundingVolume = modelDataTransfer.GetFooter(),
            DbeData = modelDataTransfer.GetPayload(),
        };
    }
}
