/*
 * Describes one clipping plane as a Location plus a Direction, both Selection values, stored
 * without validation.
 */
namespace PluginCore.RPC;

public class BoxCommentLocationModelClippingPlane
{
	private Selection location;

	private Selection direction;

	public Selection Location
	{
		get
		{
			return location;
		}
		set
		{
			location = value;
		}
	}

	public Selection Direction
	{
		get
		{
			return direction;
		}
		set
		{
			direction = value;
		}
	}
}
