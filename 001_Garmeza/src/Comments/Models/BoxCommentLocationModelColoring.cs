/*
 * Pairs one element, identified by authoring tool ID or IFC GUID, with a color string.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModelColoring
    {
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string Color { get; set; }
    }
}
