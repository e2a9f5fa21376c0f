namespace PluginCore.RPC
{
    public class BoxCommentLocationModelClippingPlane
    {
        private vz location;
        private vz direction;

        public vz Location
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

        public vz Direction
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
