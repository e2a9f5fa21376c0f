/*
 * Plain plugin data for a placed element: start and end anchor points, a weight and a locked flag.
 * It exposes these through IElementInfo and IAnchorable. No setter checks ranges or ties the two
 * anchors together.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class PluginPlacement : Plugin_AbstractData, IElementInfo, IAnchorable
{
	private Vector3D startAnchor;

	private Vector3D endAnchor;

	private double weight;

	private bool isLocked;

	public Vector3D StartAnchor
	{
		get
		{
			return this.startAnchor;
		}
		set
		{
			this.startAnchor = value;
		}
	}

	public Vector3D EndAnchor
	{
		get
		{
			return this.endAnchor;
		}
		set
		{
			this.endAnchor = value;
		}
	}

	public double Weight
	{
		get
		{
			return this.weight;
		}
		set
		{
			this.weight = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return this.isLocked;
		}
		set
		{
			this.isLocked = value;
		}
	}
}
