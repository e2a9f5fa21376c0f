/*
 * Links one element, keyed by AuthoringToolID and IfcGuid, to a Color string for
 * BoxCommentLocationModel.ColorMappings. The color text is stored unparsed, so its format is set
 * by whoever fills it.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentLocationModelColoring
    {
        private string authoringToolID;

        private string ifcGuid;

        private string color;

        [DataMember(IsRequired = false)]
        public string AuthoringToolID
        {
            get { return authoringToolID; }
            set { authoringToolID = value; }
        }

        public string IfcGuid
        {
            get { return ifcGuid; }
            set { ifcGuid = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }
    }
}
