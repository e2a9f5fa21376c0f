/*
 * Pairs an IfcGuid string with a UniqueID string as public fields.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
	internal class Component
	{
		public string IfcGuid;

		public string UniqueID;
	}
}
