/*
 * Section plane given by a point location and a direction vector.
 */
namespace Calbedex.Plugins.Core.Comments.Models {
    internal class ClippingPlane {
        public Vector3D Location;
        public Vector3D Direction;
    }
}
