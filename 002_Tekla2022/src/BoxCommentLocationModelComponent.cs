/*
 * Identifies one element by three independent strings: an authoring-tool id, an IFC GUID and a
 * unique id. BoxCommentLocationModel uses this type for both its selected and peeling element
 * lists, and any of the three strings may be null.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModelComponent
    {
        private string authoringToolId;

        private string ifcGuid;

        private string uniqueId;

        /// <summary>
        /// The only member here declared optional for serialization.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string AuthoringToolID
        {
            get
            {
                return authoringToolId;
            }

            set
            {
                authoringToolId = value;
            }
        }

        public string IfcGuid
        {
            get
            {
                return ifcGuid;
            }

            set
            {
                ifcGuid = value;
            }
        }

        public string UniqueID
        {
            get
            {
                return uniqueId;
            }

            set
            {
                uniqueId = value;
            }
        }
    }
}
