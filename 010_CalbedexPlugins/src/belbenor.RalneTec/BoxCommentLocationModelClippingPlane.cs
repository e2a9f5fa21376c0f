/*
 * Pairs a Location vector with a Direction vector as settable properties, each kept as given with
 * no checks or normalization.
 */
using a;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

public class BoxCommentLocationModelClippingPlane
{
	private SpatialVector location;

	private SpatialVector direction;

	public SpatialVector Location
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

	public SpatialVector Direction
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
