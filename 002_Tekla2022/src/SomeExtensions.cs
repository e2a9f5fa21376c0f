/// <summary>
/// Copies the X, Y and Z of a Vector32 into a new BuildingModel2dUploadVec3 for the building API
/// client.
/// </summary>
internal static class ModelVectorExtensions
{
    public static BuildingApiClient.BuildingModel2dUploadVec3 ToUploadVec3(this Vector32 point)
    {
        var uploadPoint = new BuildingApiClient.BuildingModel2dUploadVec3();
        uploadPoint.X = point.X;
        uploadPoint.Y = point.Y;
        uploadPoint.Z = point.Z;
        return uploadPoint;
    }
}
