using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

internal static class LevelInfoMapper
{
    public static BuildingApiClient.LevelInfo ToLevelInfo(this ItemData item)
    {
        return item == null ? null : new BuildingApiClient.LevelInfo()
        {
            ExternalID = item.GetTitle(),
            Name = item.Name,
            Elevation = item.GetWeight(),
            Has3D = item.GetIsActive(),
            DefaultDrawingExternalID = item.GetCode(),
            UserType = LevelTypeExtensions.FromLevelCode(item.GetOwner())
        };
    }
}
