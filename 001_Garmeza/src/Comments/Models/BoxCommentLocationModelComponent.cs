/*
 * Identifies one model element by authoring tool ID, IFC GUID and a unique ID.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModelComponent
    {
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string UniqueID { get; set; }
    }
}
