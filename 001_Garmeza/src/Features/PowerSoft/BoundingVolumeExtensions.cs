/// <summary>
/// Turns an API bounding-volume record into a ModelReference whose id is the building model id and
/// whose name is the bounding volume; null input gives null.
/// </summary>
internal static class BoundingVolumeExtensions
{
    public static ModelReference ToBoundingVolume(this BuildingApiClient.BoundingVolumeForModel bvm)
    {
        if (bvm is null)
        {
            return null;
        }

        var result = new ModelReference();
        result.SetId(bvm.BuildingModelId);
        result.SetName(bvm.BoundingVolume);

        return result;
    }
}
