/// <summary>
/// Maps DisplayOptions2 to a BuildingModel3dUpload. Null input gives null, and a null Target leaves
/// UploadInfo null; otherwise UploadInfoMapper converts the target. GetLeft, GetTop and GetDepth
/// fill PolygonCount, RoomCount and GrossPolygonCount respectively.
/// </summary>
internal static class BuildingModelUploadMapper
{
    public static BuildingApiClient.BuildingModel3dUpload ToBuildingModelUpload(this DisplayOptions2 model)
    {
        if (model == null)
        {
            return null;
        }
        BuildingApiClient.BuildingModel3dUpload buildingModel3dUpload = new BuildingApiClient.BuildingModel3dUpload();
        Dataset target = model.Target;
        BuildingApiClient.UploadInfo uploadInfo;
        if (target == null)
        {
            uploadInfo = null;
        }
        else
        {
            uploadInfo = UploadInfoMapper.ToUploadInfo(target);
        }
        buildingModel3dUpload.UploadInfo = uploadInfo;
        buildingModel3dUpload.PolygonCount = model.GetLeft();
        buildingModel3dUpload.RoomCount = model.GetTop();
        buildingModel3dUpload.GrossPolygonCount = model.GetDepth();
        return buildingModel3dUpload;
    }
}
