internal static class DrawingTypeMapper
{
    public static CadModels.DrawingTypeEnum ToDrawingType(this DrawingKind kind)
    {
        switch (kind)
        {
            case DrawingKind.Drawing:
                return CadModels.DrawingTypeEnum.Drawing;
            case DrawingKind.FloorPlan:
                return CadModels.DrawingTypeEnum.FloorPlan;
            case DrawingKind.CeilingPlan:
                return CadModels.DrawingTypeEnum.CeilingPlan;
            case DrawingKind.EngineeringPlan:
                return CadModels.DrawingTypeEnum.EngineeringPlan;
            case DrawingKind.AreaPlan:
                return CadModels.DrawingTypeEnum.AreaPlan;
            case DrawingKind.Elevation:
                return CadModels.DrawingTypeEnum.Elevation;
            case DrawingKind.Section:
                return CadModels.DrawingTypeEnum.Section;
            case DrawingKind.Detail:
                return CadModels.DrawingTypeEnum.Detail;
            case DrawingKind.Sheet:
                return CadModels.DrawingTypeEnum.Sheet;
            case DrawingKind.Document:
                return CadModels.DrawingTypeEnum.Document;
            default:
                throw new UnsupportedEnumException(kind);
        }
    }
}
