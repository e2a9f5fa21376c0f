/*
 * Identifies one model element by up to three string keys: authoring-tool ID, IfcGuid and
 * UniqueID.
 */
using System.Runtime.Serialization;
namespace PluginCore.RPC;

public class BoxCommentLocationModelComponent
{
	private string authoringToolID;

	private string ifcGuid;

	private string uniqueID;

	/// <summary>
	/// Only this key carries DataMember, with IsRequired = false declaring it optional.
	/// </summary>
	[DataMember(IsRequired = false)]
	public string AuthoringToolID
	{
		get
		{
			return authoringToolID;
		}
		set
		{
			authoringToolID = value;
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

	public string UniqueID
	{
		get
		{
			return uniqueID;
		}
		set
		{
			uniqueID = value;
		}
	}
}
