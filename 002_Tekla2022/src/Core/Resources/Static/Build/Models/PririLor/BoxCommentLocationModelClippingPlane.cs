/*
 * Describes a clipping plane by a location vector and a direction vector.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelClippingPlane
    {
        public BoxVector Location { get; set; }

        public BoxVector Direction { get; set; }
    }
}
