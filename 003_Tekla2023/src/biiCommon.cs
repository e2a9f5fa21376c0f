/// <summary>
/// Converts a Bounds3D box into the API client's AppAABB, copying each axis's minimum and maximum.
/// </summary>
internal static class BoundsExtensions
{
	public static BuildingApiClient.AppAABB ToAppAabb(this Bounds3D boundingBox)
	{
		// A null box gives null instead of throwing.
		if (boundingBox == null)
		{
			return null;
		}
		return new BuildingApiClient.AppAABB
		{
			XMin = boundingBox.GetMinX(),
			XMax = boundingBox.GetMaxX(),
			YMin = boundingBox.GetMinY(),
			YMax = boundingBox.GetMaxY(),
			ZMin = boundingBox.GetMinZ(),
			ZMax = boundingBox.GetMaxZ()
		};
	}
}
