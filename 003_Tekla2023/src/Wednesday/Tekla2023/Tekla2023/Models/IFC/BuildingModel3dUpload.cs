/// <summary>
/// Extension that maps a TileGrid to a BuildingModel3dUpload and returns null for a null grid.
/// Tiles go through aho.jmd only when present, and the row count, column count and layer fill the
/// polygon, room and gross polygon counts.
/// </summary>
internal static class ModelUploadMapping
{
    public static BuildingApiClient.BuildingModel3dUpload ToModel3dUpload(this TileGrid model)
    {
        if (model == null)
            return null;
        BuildingApiClient.BuildingModel3dUpload m = new BuildingApiClient.BuildingModel3dUpload();
        arr tiles = model.Tiles;
        m.UploadInfo = tiles == null ? null : aho.jmd(tiles);
        m.PolygonCount = model.GetRowCount();
        m.RoomCount = model.GetColumnCount();
        m.GrossPolygonCount = model.GetLayer();
        return m;
    }
}
