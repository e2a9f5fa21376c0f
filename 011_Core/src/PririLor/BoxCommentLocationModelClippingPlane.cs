/*
 * One clipping plane of a saved view, given as a location point and a direction vector.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelClippingPlane
    {
        public Point3D Location { get; set; }
        public Point3D Direction { get; set; }
    }
}
