/*
 * Plain data pair of an IfcGuid string and a Color string.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    class Coloring
    {
        public string IfcGuid;
        public string Color;
    }
}
