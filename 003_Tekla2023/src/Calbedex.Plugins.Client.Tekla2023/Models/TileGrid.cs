/// <summary>
/// Holds a TileSet with a row count, column count and layer as plain get/set pairs; setters do no
/// range checks, so zero or negative values are stored as given.
/// </summary>
public sealed class TileGrid
{
    private TileSet _tiles;

    private int _rowCount;

    private int _columnCount;

    private int _layer;

    public TileSet Tiles
    {
        get => _tiles;
        set => _tiles = value;
    }

    public int GetRowCount()
    {
        return _rowCount;
    }

    public void SetRowCount(int value)
    {
        _rowCount = value;
    }

    public int GetColumnCount()
    {
        return _columnCount;
    }

    public void SetColumnCount(int value)
    {
        _columnCount = value;
    }

    public int GetLayer()
    {
        return _layer;
    }

    public void SetLayer(int value)
    {
        _layer = value;
    }
}
