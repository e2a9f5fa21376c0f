/*
 * Camera projection kinds. None is 0, so it is the default value.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum CameraProjectionTypeEnum
{
    None = 0,
    Perspective = 1,
    Orthographic = 2,
}
