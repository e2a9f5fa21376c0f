/// <summary>
/// The tiles of a <see cref="TileGrid"/>.
/// </summary>
public sealed class TileSet
{
}
