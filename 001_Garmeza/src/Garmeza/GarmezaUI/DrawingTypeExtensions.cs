/// <summary>
/// Maps each PlanType value to the BuildingApiClient.DrawingTypeEnum member of the same name, with
/// one case per plan type. Any PlanType without a case, such as a new enum member or an integer
/// cast to PlanType, throws CadTypeException carrying that value. A new plan type therefore needs a
/// case here before a drawing of that type can be sent.
/// </summary>
internal static class DrawingTypeExtensions
{
    public static BuildingApiClient.DrawingTypeEnum ToDrawingTypeEnum(this PlanType contentDrawingType)
    {
        switch(contentDrawingType)
        {
            case PlanType.Drawing:
                return BuildingApiClient.DrawingTypeEnum.Drawing;
            case PlanType.FloorPlan:
                return BuildingApiClient.DrawingTypeEnum.FloorPlan;
            case PlanType.CeilingPlan:
                return BuildingApiClient.DrawingTypeEnum.CeilingPlan;
            case PlanType.EngineeringPlan:
                return BuildingApiClient.DrawingTypeEnum.EngineeringPlan;
            case PlanType.AreaPlan:
                return BuildingApiClient.DrawingTypeEnum.AreaPlan;
            case PlanType.Section:
                return BuildingApiClient.DrawingTypeEnum.Section;
            case PlanType.Elevation:
                return BuildingApiClient.DrawingTypeEnum.Elevation;
            case PlanType.Detail:
                return BuildingApiClient.DrawingTypeEnum.Detail;
            case PlanType.Sheet:
                return BuildingApiClient.DrawingTypeEnum.Sheet;
            case PlanType.Document:
                return BuildingApiClient.DrawingTypeEnum.Document;
            default:
                throw new CadTypeException(contentDrawingType);
        }
    }
}
