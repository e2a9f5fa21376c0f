/*
 * Pairs a component's authoring tool id and IFC GUID with the color string to paint it.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelColoring
    {
        public string AuthoringToolId { get; set; }
        public string IfcGuid { get; set; }
        public string Color { get; set; }
    }
}
