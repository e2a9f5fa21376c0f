/// <summary>
/// Maps a building API upload result into two model shapes and returns null for a null result. Both
/// methods copy the same three ids. The model id goes to HostModelId or BuildingModelId, the base
/// model id to HostModelGuid or BuildingModelBaseId, and the external id to HostModelExternal or
/// Label.
/// </summary>
internal static class UploadResultExtensions
{
    public static BuildingModel ToBuildingModel(this BuildingApiClient.PluginUploadResult uploadResult)
    {
        if (uploadResult == null)
        {
            return null;
        }
        return new BuildingModel
        {
            HostModelGuid = uploadResult.BaseBuildingModelId,
            HostModelId = uploadResult.BuildingModelId,
            HostModelExternal = uploadResult.BuildingModelExternalId
        };
    }

    public static TimeInterval ToUploadModel(this BuildingApiClient.PluginUploadResult uploadResult)
    {
        if (uploadResult == null)
        {
            return null;
        }
        return new TimeInterval
        {
            BuildingModelId = uploadResult.BuildingModelId,
            BuildingModelBaseId = uploadResult.BaseBuildingModelId,
            Label = uploadResult.BuildingModelExternalId
        };
    }
}
