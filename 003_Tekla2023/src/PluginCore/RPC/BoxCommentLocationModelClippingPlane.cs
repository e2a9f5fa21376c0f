/*
 * Pairs two ModelInfo values, Location and Direction, as one entry of
 * BoxCommentLocationModel.ClippingPlanes. Both start as null and are stored without checks.
 */
namespace PluginCore.RPC
{
    public class BoxCommentLocationModelClippingPlane
    {
        private ModelInfo location;

        private ModelInfo direction;

        public ModelInfo Location
        {
            get { return location; }
            set { location = value; }
        }

        public ModelInfo Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }
}
