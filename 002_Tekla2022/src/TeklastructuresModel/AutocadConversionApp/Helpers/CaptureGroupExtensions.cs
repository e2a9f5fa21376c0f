/// <summary>
/// Maps each CaptureData value to the matching API capture element type, including Invalid to
/// Invalid. Any other value, such as an undefined integer cast to the enum, throws
/// UnsupportedEnumException.
/// </summary>
internal static class CaptureElementExtensions
{
    public static BuildingApiClient.CaptureElementTypeEnum ToCaptureElementType(this CaptureData captureElementType)
    {
        return captureElementType switch
        {
            CaptureData.Invalid => BuildingApiClient.CaptureElementTypeEnum.Invalid,
            CaptureData.PointCloud => BuildingApiClient.CaptureElementTypeEnum.Pointcloud,
            CaptureData.Image360 => BuildingApiClient.CaptureElementTypeEnum.Image360,
            CaptureData.Image2D => BuildingApiClient.CaptureElementTypeEnum.Image2D,
            _ => throw new UnsupportedEnumException(captureElementType),
        };
    }
}
