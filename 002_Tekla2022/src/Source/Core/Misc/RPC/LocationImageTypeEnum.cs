/*
 * Location image kinds. Location3D is 0, so an unset value reads as Location3D.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum LocationImageTypeEnum
{
    Location3D = 0,
    Location2DNear = 1,
    Location2DOverview = 2,
}
