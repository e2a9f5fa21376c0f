namespace Calbedex.Plugins.Core.RPC;

public class Commit3d
{
    /// <summary>
    /// Model Id to commit as the building's main model
    /// </summary>
    public int ModelId;
    /// <summary>
    /// The building to commit to
    /// </summary>
    public int BuildingId;
    /// <summary>
    /// Whether to commit site surface
    /// </summary>
    public bool Surroundings;
    /// <summary>
    /// Whether to commit level gridlines/boundaries etc
    /// </summary>
    public bool Gridlines;
    /// <summary>
    /// Whether to commit coordinated room geometries
    /// </summary>
    public bool Rooms;
}
