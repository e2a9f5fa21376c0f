/*
 * Holds a color string together with an IfcGuid, with no logic.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    internal class Coloring
    {
        public string Color;
        public string IfcGuid;
    }
}
