/*
 * Three small data shapes used in box comment locations: a clipping plane as a location and a
 * direction vector, a colored element, and a component, each element referenced by authoring-tool
 * ID and IFC GUID.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModelClippingPlane
    {
        public Vector3D Location { get; set; }
        public Vector3D Direction { get; set; }
    }

    public class BoxCommentLocationModelColoring
    {
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string Color { get; set; }
    }

    public class BoxCommentLocationModelComponent
    {
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string UniqueID { get; set; }
    }
}
