/*
 * Pairs one element, identified by an authoring-tool id and an IFC GUID, with a color string;
 * BoxCommentLocationModel keeps a list of these as ColorMappings. The color is stored as given,
 * with no format check.
 */
using Calbedex.Plugins.Core.RPC;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModelColoring
    {
        private string authoringToolId;

        private string ifcGuid;

        private string color;

        /// <summary>
        /// Only this identifier is declared optional for serialization; IfcGuid and Color carry no
        /// such attribute.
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

        public string Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }
    }
}
