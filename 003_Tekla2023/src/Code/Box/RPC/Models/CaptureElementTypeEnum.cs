/*
 * Capture element kinds; Invalid is 0, so an unset field reads as invalid.
 */
namespace PluginCore.RPC
{
    public enum CaptureElementTypeEnum
    {
        Invalid = 0,
        Pointcloud = 1,
        Image360 = 2,
        Image2D = 3,
    }
}
