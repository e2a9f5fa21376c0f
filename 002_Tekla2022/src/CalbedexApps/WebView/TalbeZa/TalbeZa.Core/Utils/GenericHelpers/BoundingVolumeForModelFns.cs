/// <summary>
/// Converts an API bounding-volume record into a BoundingVolume model by copying its building model
/// id and its volume. A null input yields null.
/// </summary>
internal static class BoundingVolumeExtensions
{
    public static BoundingVolume ToBoundingVolumeModel(this BuildingApiClient.BoundingVolumeForModel x)
    {
        if (x is null)
            return null;
        else
        {
            var volumeForModel = new BoundingVolume();
            volumeForModel.SetBuildingModelId(x.BuildingModelId);
            volumeForModel.SetBoundingVolume(x.BoundingVolume);
            return volumeForModel;
        }
    }
}
