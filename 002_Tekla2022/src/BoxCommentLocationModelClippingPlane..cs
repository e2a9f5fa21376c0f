using Calbedex.Plugins.Core.RPC;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModelClippingPlane
    {
        private ProjectSelection location;

        private ProjectSelection direction;

        public ProjectSelection Location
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

        public ProjectSelection Direction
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
