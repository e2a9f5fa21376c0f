/*
 * Anchorable element with start and end vectors, a weight and a locked flag.
 */
using System.Web;
using Tekla.Structures.Geometry3d;

public interface IElementInfo:IAnchorable
{
	Vector3D StartAnchor { get; }
	Vector3D EndAnchor { get; }
	double Weight { get; }
	bool IsLocked { get; }
}
