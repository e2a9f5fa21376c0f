/*
 * Turns lists of polygon contours, given as 2D points or 3D vectors, into flat triangle index
 * arrays using a LayoutTree tessellator. BuildTree numbers every vertex with one running index
 * across all contours in input order. After Tessellate, CollectIndices maps each tree vertex slot
 * back to that number. The overload with an outpoly list also numbers the vertices that still have
 * no argument after tessellating, placing them after all input vertices, and returns their
 * positions in the caller's coordinates.
 */
using System.Linq;

internal sealed class GeometryLayout
{
	/// <summary>
	/// Callback handed to Tessellate by the overload without outpoly; it yields the first entry of
	/// args, or null when args is empty.
	/// </summary>
	private static object FirstArgument(Vec3 op, object[] args, float[] extra)
	{
		object[] array = args;
		if (array.Length != 0)
		{
			object[] array2 = args;
			return array2[0];
		}
		return null;
	}

	/// <summary>
	/// Callback that returns null in every case; it is paired with the loop in TriangulatePolygons
	/// that numbers vertices whose argument is still unset.
	/// </summary>
	private static object NoResult(Vec3 op, object[] args, float[] extra)
	{
		return null;
	}

	/// <summary>
	/// Each 2D point is lifted to a vector with Z = 0, then triangulated with no constraints.
	/// </summary>
	public static int[] Triangulate(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> polys, ComparisonKind order)
	{
		return Triangulate(polys.Select((System.Collections.Generic.List<Point2D> p) => (from v in p
			select new Vector32(v.X, v.Y, 0.0)).ToList()).ToList(), order, Constraints.None);
	}

	public static int[] Triangulate(System.Collections.Generic.List<System.Collections.Generic.List<Vector32>> polys, ComparisonKind order, Constraints flags)
	{
		// A fixed outpolysizemax of 3 is passed to the tessellator.
		return TriangulatePolygons(polys, 3, order, flags);
	}

	public static int[] TriangulatePolygons(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> polys, int outpolysizemax, out System.Collections.Generic.List<Point2D> outpoly, ComparisonKind outers)
	{
		System.Collections.Generic.List<Vector32> outpoly2;
		int[] result = TriangulatePolygons(polys.Select((System.Collections.Generic.List<Point2D> p) => (from v in p
			select new Vector32(v.X, v.Y, 0.0)).ToList()).ToList(), outpolysizemax, out outpoly2, outers);
		// Z is dropped when the extra vertices are returned as 2D points.
		outpoly = outpoly2.Select((Vector32 v) => new Point2D(v.X, v.Y)).ToList();
		return result;
	}

	public static int[] TriangulatePolygons(System.Collections.Generic.List<System.Collections.Generic.List<Vector32>> polys, int outpolysizemax, out System.Collections.Generic.List<Vector32> outpoly, ComparisonKind outers)
	{
		Vector32 origin;
		LayoutTree obj = BuildTree(polys, out origin, Constraints.None);
		obj.Tessellate(outers, LayoutOptions.None, outpolysizemax, NoResult, default(Vec3));
		// The offset equals the total count of input vertices, so new vertices get numbers right
		// after them: contours of 4 and 3 vertices use 0 to 6, and the first new vertex gets 7.
		int offset = 0;
		polys.ForEach(p => offset += p.Count);
		outpoly = new System.Collections.Generic.List<Vector32>();
		int num = 0;
		for (int i = 0; i < obj.GetVertices().Length; i++)
		{
			if (!obj.GetVertices()[i].argument.HasValue)
			{
				obj.GetVertices()[i].argument = offset + num++;
				// Tree positions are relative to the shift chosen in BuildTree, so origin is added
				// back to return caller coordinates.
				outpoly.Add(new Vector32(obj.GetVertices()[i].position.X, obj.GetVertices()[i].position.Y, obj.GetVertices()[i].position.Z) + origin);
			}
		}
		return CollectIndices(obj);
	}

	public static int[] TriangulatePolygons(System.Collections.Generic.List<System.Collections.Generic.List<Vector32>> holes, int outpolysizemax, ComparisonKind outers, Constraints flags)
	{
		LayoutTree tree = BuildTree(holes, flags);
		tree.Tessellate(outers, LayoutOptions.None, outpolysizemax, FirstArgument, default(Vec3));
		return CollectIndices(tree);
	}

	private static LayoutTree BuildTree(System.Collections.Generic.List<System.Collections.Generic.List<Vector32>> holes, out Vector32 offset, Constraints flags)
	{
		LayoutTree tree = new LayoutTree();
		int num = 0;
		bool flag = false;
		// The shift stays zero when every contour is empty.
		offset = Vector32.Zero();
		foreach (System.Collections.Generic.List<Vector32> hole in holes)
		{
			FormattedValue[] array = new FormattedValue[hole.Count];
			// Only the first vertex of the first non-empty contour becomes the shift; empty
			// contours are still added to the tree. With a shift of (1000, 2000, 0), the point
			// (1001, 2000, 0) is stored as (1, 0, 0), keeping float values small.
			if (!flag && array.Length != 0)
			{
				flag = true;
				offset = hole[0];
			}
			for (int i = 0; i < array.Length; i++)
			{
				array[i].position.X = (float)(hole[i].X - offset.X);
				array[i].position.Y = (float)(hole[i].Y - offset.Y);
				array[i].position.Z = (float)(hole[i].Z - offset.Z);
				// Numbering continues across contours and does not restart, so indices match the
				// contours laid end to end.
				array[i].argument = num++;
			}
			tree.AddContour(array, flags);
		}
		return tree;
	}

	private static LayoutTree BuildTree(System.Collections.Generic.List<System.Collections.Generic.List<Vector32>> holes, Constraints flags)
	{
		Vector32 outpoly;
		return BuildTree(holes, out outpoly, flags);
	}

	private static int[] CollectIndices(LayoutTree polygon)
	{
		// An empty tessellation yields an empty array instead of reading the index buffer.
		if (polygon.GetIndexCount() == 0)
		{
			return new int[0];
		}
		int[] array = new int[polygon.GetIndices().Length];
		for (int i = 0; i < polygon.GetIndices().Length; i++)
		{
			int num = polygon.GetIndices()[i];
			// -1 is copied through unchanged. Every other index must point to a vertex whose
			// argument is set, because .Value is read directly.
			array[i] = ((num == -1) ? (-1) : ((int)polygon.GetVertices()[num].argument.Value));
		}
		return array;
	}
}
