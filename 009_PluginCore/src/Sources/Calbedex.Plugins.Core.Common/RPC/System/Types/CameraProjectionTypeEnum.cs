namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Types of camera projection
    /// </summary>
    public enum CameraProjectionTypeEnum
    {
        None = 0,
        Perspective,
        Orthographic,
    }
}
