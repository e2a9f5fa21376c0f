/*
 * Describes one clipping plane as a location point and a direction vector, both held as plain
 * settable properties with no normalisation or validation.
 */
using Calbedex.Plugins.Core.RPC;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModelClippingPlane
    {
        private Vector3D location;

        private Vector3D direction;

        public Vector3D Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public Vector3D Direction
        {
            get
            {
                return direction;
            }

            set
            {
                direction = value;
            }
        }
    }
}
