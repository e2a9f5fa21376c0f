/// <summary>
/// Copies the X, Y and Z of a Vector3D into a new BuildingModel2dUploadVec3, one component at a
/// time.
/// </summary>
internal static class Vector3Extensions
{
    public static BuildingApiClient.BuildingModel2dUploadVec3 ToUploadVec3(this Vector3D vector)
    {
        return new BuildingApiClient.BuildingModel2dUploadVec3
        {
            X = vector.X,
            Y = vector.Y,
            Z = vector.Z
        };
    }
}
