/// <summary>
/// Copies a 3D bounds' six minimum and maximum coordinates into an API bounding box, returning null
/// for null bounds.
/// </summary>
internal static class AabbExtensions
{
    public static BuildingApiClient.AppAABB ToBoundingBox(this Bounds3D bounds)
    {
        if (bounds == null)
        {
            return null;
        }
        BuildingApiClient.AppAABB box = new BuildingApiClient.AppAABB();
        box.XMin = bounds.GetMinX();
        box.XMax = bounds.GetMaxX();
        box.YMin = bounds.GetMinY();
        box.YMax = bounds.GetMaxY();
        box.ZMin = bounds.GetMinZ();
        box.ZMax = bounds.GetMaxZ();
        return box;
    }
}
