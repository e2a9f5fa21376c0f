// ReSharper disable All

internal static class BuildingModelUploadMapper
{
    public static BuildingApiClient.BuildingModel3dUpload ToBuildingModelUpload(this ViewState self) => self == null
        ? null
        : new BuildingApiClient.BuildingModel3dUpload { UploadInfo = self.Viewport == null ? null : UploadInfoExtensions.ToUploadInfo(self.Viewport), PolygonCount = self.GetFirstLevel(), RoomCount = self.GetSecondLevel(), GrossPolygonCount = self.GetThirdLevel(), };
}
