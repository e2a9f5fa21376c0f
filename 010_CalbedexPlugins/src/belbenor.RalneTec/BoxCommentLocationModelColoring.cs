/*
 * Links one element, named by an authoring tool id and an IfcGuid, to a color string; all three
 * are plain strings, null until set, and the color text is kept unparsed.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

public class BoxCommentLocationModelColoring
{
	private string authoringToolId;

	private string ifcGuid;

	private string color;

	public string AuthoringToolId
	{
		get
		{
			return authoringToolId;
		}
		set
		{
			authoringToolId = value;
		}
	}

	public string IfcGuid
	{
		get
		{
			return ifcGuid;
		}
		set
		{
			ifcGuid = value;
		}
	}

	public string Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}
}
