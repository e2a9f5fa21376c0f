namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    /// <summary>
    /// The kind of view that a comment's location was captured in (ViewLocationState.ViewState);
    /// the same values as Calbedex.Plugins.Core.RPC.ViewStateEnum.
    /// </summary>
    public enum ViewStateData
    {
        Undefined,
        VS2D,
        VS2D3D,
        VS3D,
        VS3D3D,
        VS2DImage360,
        VSMap,
        VSMapImage360
    }
}
