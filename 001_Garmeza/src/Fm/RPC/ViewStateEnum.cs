/*
 * View modes in declaration order; Undefined comes first and so is the default.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum ViewStateEnum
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
