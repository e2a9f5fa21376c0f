internal static class ModelUploadMapping
{
    public static Allocation.BuildingModel3dUpload ToModel3dUpload(this TileGrid model)
    {
        if (model == null)
            return null;
        Allocation.BuildingModel3dUpload m = new Allocation.BuildingModel3dUpload();
        arr tiles = model.Tiles;
        m.UploadInfo = tiles == null ? null : aho.jmd(tiles);
        m.PolygonCount = model.GetRowCount();
        m.RoomCount = model.GetColumnCount();
        m.GrossPolygonCount = model.GetLayer();
        return m;
    }
}
