/*
 * Identifies one component by up to three string identifiers and serves as the item type of both
 * SelectedElements and PeelingElements in BoxCommentLocationModel. Values pass through unchanged,
 * so nothing enforces that any identifier is set or that they agree.
 */
namespace PluginCore.RPC
{
    public class BoxCommentLocationModelComponent
    {
        private string authoringToolID;
        private string ifcGuid;
        private string uniqueID;

        /// <summary>
        /// AuthoringToolID alone is tagged DataMember(IsRequired = false) here.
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

        public string UniqueID
        {
            get
            {
                return this.uniqueID;
            }

            set
            {
                this.uniqueID = value;
            }
        }
    }
}
