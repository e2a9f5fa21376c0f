namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModelClippingPlane
    {
        public Vector32 Location { get; set; }
        public Vector32 Direction { get; set; }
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
