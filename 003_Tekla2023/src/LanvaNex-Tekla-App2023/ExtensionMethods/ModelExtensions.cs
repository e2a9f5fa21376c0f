/// <summary>
/// Converts a scene source into a Commit3dFM with its model and building ids and its surroundings,
/// gridline and room alignment flags; a null source gives null.
/// </summary>
internal static class Commit3dExtensions
{
    public static Products.Commit3dFM ToCommit3d(this SceneSource t)
    {
        if (t == null)
        {
            return null;
        }

        return new Products.Commit3dFM
        {
            ModelId = t.ModelID,
            BuildingId = t.BuildingID,
            Surroundings = t.IsSurroundingsPresent(),
            Gridlines = t.AlignWithGridlines(),
            Rooms = t.AlignWithRooms()
        };
    }
}
