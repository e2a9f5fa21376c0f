internal static class CaptureElementExtensions
{
    public static CadModels.CaptureElementTypeEnum ToCaptureElementType(this CaptureData captureElementType)
    {
        return captureElementType switch
        {
            CaptureData.Invalid => CadModels.CaptureElementTypeEnum.Invalid,
            CaptureData.PointCloud => CadModels.CaptureElementTypeEnum.Pointcloud,
            CaptureData.Image360 => CadModels.CaptureElementTypeEnum.Image360,
            CaptureData.Image2D => CadModels.CaptureElementTypeEnum.Image2D,
            _ => throw new UnsupportedEnumException(captureElementType),
        };
    }
}
