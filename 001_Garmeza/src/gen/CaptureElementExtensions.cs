/// <summary>
/// Maps each CaptureType one-to-one to the building-API capture element enum; any value outside the
/// four listed cases throws CadTypeException carrying that value, so a new capture kind needs a
/// case here before it can be converted.
/// </summary>
internal static class CaptureElementExtensions
{
	public static BuildingApiClient.CaptureElementTypeEnum ToCaptureElementType(this CaptureType type)
	{
		switch (type)
		{
			case CaptureType.Invalid:
				return BuildingApiClient.CaptureElementTypeEnum.Invalid;
			case CaptureType.PointCloud:
				return BuildingApiClient.CaptureElementTypeEnum.Pointcloud;
			case CaptureType.Image360:
				return BuildingApiClient.CaptureElementTypeEnum.Image360;
			case CaptureType.Image2D:
				return BuildingApiClient.CaptureElementTypeEnum.Image2D;
			default:
				throw new CadTypeException(type);
		}
	}
}
