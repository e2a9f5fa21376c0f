/*
 * Names one element by three string ids, each null until set; BoxCommentLocationModel uses this
 * type for both its SelectedElements and PeelingElements lists.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

public class BoxCommentLocationModelComponent
{
	private string authoringToolId;

	private string ifcGuid;

	private string uniqueId;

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

	public string UniqueId
	{
		get
		{
			return uniqueId;
		}
		set
		{
			uniqueId = value;
		}
	}
}
