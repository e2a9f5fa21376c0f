/*
 * Plain data holder with three settable string identifiers and no logic or validation.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelComponent
    {
        public string AuthoringToolId { get; set; }
		public string IfcGuid { get; set; }
        public string UniqueId { get; set; }
    }
}
