/*
 * Converts a LayerInfo into the viewer's LevelInfo. Label, name, weight, visibility, description
 * and style fill the level's ID, name, elevation, 3D flag, default drawing ID and user type, and a
 * null layer gives null.
 */
using ViewerLevelInfo = BuildingApiClient.LevelInfo;

internal static class LevelInfoMapper
{
    public static ViewerLevelInfo ToLevelInfo(this LayerInfo teklaLevel)
    {
        if (teklaLevel == null) { return null; }
        return new ViewerLevelInfo
        {
            // Specify level properties.
            ExternalID = teklaLevel.GetLabel(),
            Name = teklaLevel.Name,
            Elevation = teklaLevel.GetWeight(),
            Has3D = teklaLevel.GetIsVisible(),
            DefaultDrawingExternalID = teklaLevel.GetDescription(),
            UserType = LevelUserTypeExtensions.ToLevelUserTypeEnum(teklaLevel.GetStyle())
        };
    }
}
