namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
	/// <summary>
	/// Each <see cref="BoxCommentLocationModelColoring"/> object represents an overridden surface color for a set of elements
	/// </summary>
	public class BoxCommentLocationModelColoring
	{
		public string AuthoringToolId { get; set; }

		public string IfcGuid { get; set; }
		public string Color { get; set; }
	}
}
