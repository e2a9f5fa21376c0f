namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    /// <summary>
    /// The camera projection of a comment's location (BoxCommentLocationModel.CameraProjectionType);
    /// the same values as Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum.
    /// </summary>
    public enum CameraProjection
    {
        None = 0,
        Perspective = 1,
        Orthographic = 2
    }
}
