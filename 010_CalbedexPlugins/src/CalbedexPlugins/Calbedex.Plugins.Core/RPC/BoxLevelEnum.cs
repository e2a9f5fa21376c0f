namespace Calbedex.Plugins.Core.RPC;

/// <summary>
/// Value of a site's "Calbedex Box installed" field
/// </summary>
public enum BoxLevelEnum
{
    None = 1,
    /// <summary>
    /// Calbedex Linked
    /// </summary>
    Linked = 2,
    /// <summary>
    /// Calbedex Light
    /// </summary>
    Light = 3,
    /// <summary>
    /// Calbedex Standard
    /// </summary>
    Standard = 4,
    /// <summary>
    /// Calbedex Pro
    /// </summary>
    Pro = 5
}
