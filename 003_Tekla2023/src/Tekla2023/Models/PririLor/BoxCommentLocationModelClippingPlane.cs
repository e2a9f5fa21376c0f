namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelClippingPlane
    {
        /// <summary>
        /// Point on the plane
        /// </summary>
        public LocationVector Location { get; set; }
        /// <summary>
        /// Normal to the plane
        /// </summary>
        public LocationVector Direction { get; set; }
    }
}
