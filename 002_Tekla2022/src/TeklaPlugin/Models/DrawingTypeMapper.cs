/// <summary>
/// Maps each DrawingKind value to the BuildingApiClient.DrawingTypeEnum member of the same name,
/// with one case per kind. Any value without a case, such as a number cast to DrawingKind, throws
/// UnsupportedEnumException rather than falling back to a default. A new DrawingKind member
/// therefore needs its own case here before it can be converted.
/// </summary>
internal static class DrawingTypeMapper
{
    public static BuildingApiClient.DrawingTypeEnum ToDrawingType(this DrawingKind kind)
    {
        switch (kind)
        {
            case DrawingKind.Drawing:
                return BuildingApiClient.DrawingTypeEnum.Drawing;
            case DrawingKind.FloorPlan:
                return BuildingApiClient.DrawingTypeEnum.FloorPlan;
            case DrawingKind.CeilingPlan:
                return BuildingApiClient.DrawingTypeEnum.CeilingPlan;
            case DrawingKind.EngineeringPlan:
                return BuildingApiClient.DrawingTypeEnum.EngineeringPlan;
            case DrawingKind.AreaPlan:
                return BuildingApiClient.DrawingTypeEnum.AreaPlan;
            case DrawingKind.Elevation:
                return BuildingApiClient.DrawingTypeEnum.Elevation;
            case DrawingKind.Section:
                return BuildingApiClient.DrawingTypeEnum.Section;
            case DrawingKind.Detail:
                return BuildingApiClient.DrawingTypeEnum.Detail;
            case DrawingKind.Sheet:
                return BuildingApiClient.DrawingTypeEnum.Sheet;
            case DrawingKind.Document:
                return BuildingApiClient.DrawingTypeEnum.Document;
            default:
                throw new UnsupportedEnumException(kind);
        }
    }
}
