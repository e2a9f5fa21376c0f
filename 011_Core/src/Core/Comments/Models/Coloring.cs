/*
 * Pairs an IfcGuid string with a Color value, both kept as plain strings.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
	internal class Coloring
	{
		public string IfcGuid;
		
		public string Color;
	}
}
