internal static class BoundsExtensions
{
	public static Allocation.AppAABB ToAppAabb(this Box3D boundingBox)
	{
		if (boundingBox == null)
		{
			return null;
		}
		return new Allocation.AppAABB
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
