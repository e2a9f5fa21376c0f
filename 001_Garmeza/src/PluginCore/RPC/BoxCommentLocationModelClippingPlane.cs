/*
 * Pairs a location and a direction, both Vector3D, as one entry of
 * BoxCommentLocationModel.ClippingPlanes; both properties read and write their fields directly,
 * with no initializers or checks.
 */
namespace PluginCore.RPC
{
    public class BoxCommentLocationModelClippingPlane
    {
        private Vector3D location;
        private Vector3D direction;

        public Vector3D Location
        {
            get
            {
                return this.location;
            }

            set
            {
                this.location = value;
            }
        }

        public Vector3D Direction
        {
            get
            {
                return this.direction;
            }

            set
            {
                this.direction = value;
            }
        }
    }
}
