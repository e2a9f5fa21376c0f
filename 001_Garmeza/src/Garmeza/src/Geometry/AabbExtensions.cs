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
        box.XMax = bounds.GetMinY();
        box.YMin = bounds.GetMinZ();
        box.YMax = bounds.GetMaxX();
        box.ZMin = bounds.GetMaxY();
        box.ZMax = bounds.GetMaxZ();
        return box;
    }
}
