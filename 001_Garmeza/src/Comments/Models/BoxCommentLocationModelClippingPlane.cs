/*
 * Holds one clipping plane as a location point and a direction vector.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModelClippingPlane
    {
        public Vector3D Location { get; set; }
        public Vector3D Direction { get; set; }
    }
}
