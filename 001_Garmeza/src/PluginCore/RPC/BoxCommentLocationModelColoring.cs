/*
 * Records one color assignment for a component, identified by AuthoringToolID and IfcGuid strings,
 * as an item of BoxCommentLocationModel.ColorMappings. All three strings are stored and returned
 * as given and are null until set; the Color text is not checked for any format here.
 */
namespace PluginCore.RPC
{
    public class BoxCommentLocationModelColoring
    {
        private string authoringToolID;
        private string ifcGuid;
        private string color;

        /// <summary>
        /// Only AuthoringToolID carries DataMember(IsRequired = false) metadata in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string AuthoringToolID
        {
            get
            {
                return this.authoringToolID;
            }

            set
            {
                this.authoringToolID = value;
            }
        }

        public string IfcGuid
        {
            get
            {
                return this.ifcGuid;
            }

            set
            {
                this.ifcGuid = value;
            }
        }

        public string Color
        {
            get
            {
                return this.color;
            }

            set
            {
                this.color = value;
            }
        }
    }
}
