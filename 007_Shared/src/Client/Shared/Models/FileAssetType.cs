namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public enum FileAssetType
    {
        None = 0,
        View = 1,
        Drawing = 2,
        Model = 3,
        IFC = 4,
        // The asset kinds that the Box (PririLor) mappers name (Mappers/PririLor/AssetTypeMapper).
        DynamicBox = 5,
        CalbedexModelDrawing = 6,
        Model3D = 7,
        PointCloudModel = 8,
        Unknown = 9
    }
}
