namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// The sectionbox/clipping plane object used in comments.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        public ProgressReporter Location { get; set; }
        public ProgressReporter Direction { get; set; }
    }
}
