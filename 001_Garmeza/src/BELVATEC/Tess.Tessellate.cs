using System;
using System.Collections.Generic;

/// <summary>
/// The polygon tessellator: contours are added with AddContour, Tessellate fills the region they enclose with triangles,
/// GetVertices gives the vertices and GetElements the elements (GetElementCount of them, each one polygon of the requested size whose
/// unused corners are -1).
/// Contours are classified by nesting: a contour inside an even number of others bounds a filled region,
/// one inside an odd number a hole of it (the even-odd rule; for outlines that do not cross themselves the
/// non-zero and positive rules give the same region). Holes are bridged into their outer contour and the
/// result is triangulated by ear clipping, so no new vertices are made and the combine callback is not needed.
/// </summary>
internal sealed partial class Tess
{
	private const int Undefined = -1;

	private readonly List<TaggedValue> vertices = new List<TaggedValue>();

	private readonly List<int[]> contours = new List<int[]>();

	private int[] elements = new int[0];

	private int elementCount;

	// axes of the plane the contours are projected on
	private int axisU = 0;

	private int axisV = 1;

	/// <summary>Adds a contour; <paramref name="orientation"/> forces its turning direction, if not Original.</summary>
	public void AddContour(TaggedValue[] contour, MeshSettings orientation)
	{
		if (contour == null || contour.Length == 0)
		{
			return;
		}
		int[] indices = new int[contour.Length];
		for (int i = 0; i < contour.Length; i++)
		{
			indices[i] = vertices.Count;
			vertices.Add(contour[i]);
		}
		if (orientation != MeshSettings.Original)
		{
			// the orientation is applied in Tessellate, once the projection plane is known
			orientations[contours.Count] = orientation;
		}
		contours.Add(indices);
	}

	private readonly Dictionary<int, MeshSettings> orientations = new Dictionary<int, MeshSettings>();

	/// <summary>The vertices of the tessellation (the ones of the contours: it makes no new ones).</summary>
	public TaggedValue[] GetVertices()
	{
		return vertices.ToArray();
	}

	/// <summary>The elements: GetElementCount() polygons of polySize vertex indices each (-1 where a polygon has fewer corners).</summary>
	public int[] GetElements()
	{
		return elements;
	}

	public int GetElementCount()
	{
		return elementCount;
	}

	/// <summary>
	/// Fills the region that the contours enclose with triangles and puts them out as polygons of
	/// <paramref name="polySize"/> corners. <paramref name="normal"/> is the normal of the contours' plane, or zero
	/// to take it from the contours.
	/// </summary>
	public bool Tessellate(ComparisonOp windingRule, ElementType elementType, int polySize, ExternalInvokeHandler combine, Vector3 normal)
	{
		if (polySize < 3)
		{
			polySize = 3;
		}
		ChooseProjection(normal);

		List<int[]> rings = new List<int[]>();
		for (int c = 0; c < contours.Count; c++)
		{
			int[] ring = RemoveRepeats(contours[c]);
			if (ring.Length < 3 || Math.Abs(SignedArea(ring)) < 1e-12)
			{
				continue;
			}
			if (orientations.TryGetValue(c, out MeshSettings orientation))
			{
				bool ccw = SignedArea(ring) > 0;
				if ((orientation == MeshSettings.CounterClockwise && !ccw) || (orientation == MeshSettings.Clockwise && ccw))
				{
					Array.Reverse(ring);
				}
			}
			rings.Add(ring);
		}

		// nesting depth of every ring: how many other rings contain it
		int[] depth = new int[rings.Count];
		for (int i = 0; i < rings.Count; i++)
		{
			for (int j = 0; j < rings.Count; j++)
			{
				if (i != j && Contains(rings[j], rings[i]))
				{
					depth[i]++;
				}
			}
		}

		List<int> triangles = new List<int>();
		for (int i = 0; i < rings.Count; i++)
		{
			if (depth[i] % 2 != 0)
			{
				continue;
			}
			int[] outer = Oriented(rings[i], true);
			List<int[]> holes = new List<int[]>();
			for (int j = 0; j < rings.Count; j++)
			{
				if (depth[j] == depth[i] + 1 && Contains(rings[i], rings[j]))
				{
					holes.Add(Oriented(rings[j], false));
				}
			}
			List<int> polygon = BridgeHoles(new List<int>(outer), holes);
			ClipEars(polygon, triangles);
		}

		elementCount = triangles.Count / 3;
		elements = new int[elementCount * polySize];
		for (int t = 0; t < elementCount; t++)
		{
			for (int k = 0; k < polySize; k++)
			{
				elements[t * polySize + k] = k < 3 ? triangles[t * 3 + k] : Undefined;
			}
		}
		return true;
	}

	private void ChooseProjection(Vector3 normal)
	{
		double nx = normal.X, ny = normal.Y, nz = normal.Z;
		if (nx == 0 && ny == 0 && nz == 0)
		{
			// Newell's normal of all contours
			foreach (int[] contour in contours)
			{
				for (int i = 0; i < contour.Length; i++)
				{
					Vector3 a = vertices[contour[i]].Label;
					Vector3 b = vertices[contour[(i + 1) % contour.Length]].Label;
					nx += (a.Y - b.Y) * (a.Z + b.Z);
					ny += (a.Z - b.Z) * (a.X + b.X);
					nz += (a.X - b.X) * (a.Y + b.Y);
				}
			}
		}
		double ax = Math.Abs(nx), ay = Math.Abs(ny), az = Math.Abs(nz);
		if (az >= ax && az >= ay)
		{
			axisU = 0; axisV = 1;
		}
		else if (ax >= ay)
		{
			axisU = 1; axisV = 2;
		}
		else
		{
			axisU = 2; axisV = 0;
		}
	}

	private double U(int vertex)
	{
		return vertices[vertex].Label[axisU];
	}

	private double V(int vertex)
	{
		return vertices[vertex].Label[axisV];
	}

	private int[] RemoveRepeats(int[] ring)
	{
		List<int> result = new List<int>();
		foreach (int v in ring)
		{
			if (result.Count == 0 || !SamePoint(result[result.Count - 1], v))
			{
				result.Add(v);
			}
		}
		while (result.Count > 1 && SamePoint(result[0], result[result.Count - 1]))
		{
			result.RemoveAt(result.Count - 1);
		}
		return result.ToArray();
	}

	private bool SamePoint(int a, int b)
	{
		return U(a) == U(b) && V(a) == V(b);
	}

	private double SignedArea(IList<int> ring)
	{
		double area = 0;
		for (int i = 0; i < ring.Count; i++)
		{
			int a = ring[i], b = ring[(i + 1) % ring.Count];
			area += U(a) * V(b) - U(b) * V(a);
		}
		return area / 2;
	}

	private int[] Oriented(int[] ring, bool counterClockwise)
	{
		int[] copy = (int[])ring.Clone();
		if ((SignedArea(copy) > 0) != counterClockwise)
		{
			Array.Reverse(copy);
		}
		return copy;
	}

	// whether ring a contains ring b (tested with a vertex of b that is not on a)
	private bool Contains(int[] a, int[] b)
	{
		foreach (int v in b)
		{
			int side = PointInRing(a, U(v), V(v));
			if (side != 0)
			{
				return side > 0;
			}
		}
		return false;
	}

	// 1 inside, -1 outside, 0 on the boundary
	private int PointInRing(IList<int> ring, double x, double y)
	{
		bool inside = false;
		for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
		{
			double xi = U(ring[i]), yi = V(ring[i]), xj = U(ring[j]), yj = V(ring[j]);
			if ((x == xi && y == yi) || (Math.Abs(Cross(xj, yj, xi, yi, x, y)) < 1e-12 && Math.Min(xi, xj) <= x && x <= Math.Max(xi, xj) && Math.Min(yi, yj) <= y && y <= Math.Max(yi, yj)))
			{
				return 0;
			}
			if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
			{
				inside = !inside;
			}
		}
		return inside ? 1 : -1;
	}

	private static double Cross(double ax, double ay, double bx, double by, double cx, double cy)
	{
		return (bx - ax) * (cy - ay) - (by - ay) * (cx - ax);
	}

	private double Cross(int a, int b, int c)
	{
		return Cross(U(a), V(a), U(b), V(b), U(c), V(c));
	}

	// joins the holes (clockwise) into the outer ring (counterclockwise) by bridges, rightmost hole first
	private List<int> BridgeHoles(List<int> outer, List<int[]> holes)
	{
		holes.Sort((h1, h2) => MaxU(h2).CompareTo(MaxU(h1)));
		foreach (int[] hole in holes)
		{
			int m = 0;
			for (int i = 1; i < hole.Length; i++)
			{
				if (U(hole[i]) > U(hole[m]))
				{
					m = i;
				}
			}
			int bridge = FindBridge(outer, hole[m]);
			if (bridge < 0)
			{
				continue;
			}
			List<int> joined = new List<int>(outer.Count + hole.Length + 2);
			joined.AddRange(outer.GetRange(0, bridge + 1));
			for (int k = 0; k <= hole.Length; k++)
			{
				joined.Add(hole[(m + k) % hole.Length]);
			}
			joined.Add(outer[bridge]);
			joined.AddRange(outer.GetRange(bridge + 1, outer.Count - bridge - 1));
			outer = joined;
		}
		return outer;
	}

	private double MaxU(int[] ring)
	{
		double max = double.MinValue;
		foreach (int v in ring)
		{
			max = Math.Max(max, U(v));
		}
		return max;
	}

	// position in outer of a vertex that the hole vertex h sees (Eberly's ray to +u)
	private int FindBridge(List<int> outer, int h)
	{
		double hx = U(h), hy = V(h);
		double best = double.MaxValue;
		int candidate = -1;
		for (int i = 0; i < outer.Count; i++)
		{
			int a = outer[i], b = outer[(i + 1) % outer.Count];
			double ay = V(a), by = V(b);
			if ((ay > hy) == (by > hy) && ay != hy)
			{
				continue;
			}
			if (ay == by)
			{
				continue;
			}
			double x = U(a) + (hy - ay) * (U(b) - U(a)) / (by - ay);
			if (x >= hx && x - hx < best)
			{
				best = x - hx;
				candidate = U(a) > U(b) ? i : (i + 1) % outer.Count;
			}
		}
		if (candidate < 0)
		{
			return -1;
		}
		// a reflex vertex inside the triangle (h, hit, candidate) that is closer in angle is seen instead
		double ix = hx + best, iy = hy;
		int p = outer[candidate];
		double bestAngle = double.MaxValue;
		int result = candidate;
		for (int i = 0; i < outer.Count; i++)
		{
			int v = outer[i];
			if (v == p)
			{
				continue;
			}
			double vx = U(v), vy = V(v);
			if (vx < hx || !InTriangle(hx, hy, ix, iy, U(p), V(p), vx, vy))
			{
				continue;
			}
			int prev = outer[(i + outer.Count - 1) % outer.Count], next = outer[(i + 1) % outer.Count];
			if (Cross(prev, v, next) >= 0)
			{
				continue;
			}
			double angle = Math.Abs(Math.Atan2(vy - hy, vx - hx));
			if (angle < bestAngle)
			{
				bestAngle = angle;
				result = i;
			}
		}
		return result;
	}

	private static bool InTriangle(double ax, double ay, double bx, double by, double cx, double cy, double px, double py)
	{
		double d1 = Cross(ax, ay, bx, by, px, py);
		double d2 = Cross(bx, by, cx, cy, px, py);
		double d3 = Cross(cx, cy, ax, ay, px, py);
		bool hasNeg = d1 < 0 || d2 < 0 || d3 < 0;
		bool hasPos = d1 > 0 || d2 > 0 || d3 > 0;
		return !(hasNeg && hasPos);
	}

	// triangulates a counterclockwise polygon (holes bridged in) by cutting off ears
	private void ClipEars(List<int> polygon, List<int> triangles)
	{
		List<int> ring = new List<int>(polygon);
		int guard = ring.Count * ring.Count + 10;
		int i = 0;
		while (ring.Count > 3 && guard-- > 0)
		{
			int n = ring.Count;
			int a = ring[(i + n - 1) % n], b = ring[i % n], c = ring[(i + 1) % n];
			if (IsEar(ring, a, b, c))
			{
				triangles.Add(a);
				triangles.Add(b);
				triangles.Add(c);
				ring.RemoveAt(i % n);
				i = Math.Max(0, i - 1);
			}
			else
			{
				i = (i + 1) % n;
			}
		}
		if (ring.Count == 3 && Cross(ring[0], ring[1], ring[2]) > 0)
		{
			triangles.AddRange(ring);
		}
	}

	private bool IsEar(List<int> ring, int a, int b, int c)
	{
		if (Cross(a, b, c) <= 0)
		{
			return false;
		}
		foreach (int v in ring)
		{
			if (v == a || v == b || v == c || SamePoint(v, a) || SamePoint(v, b) || SamePoint(v, c))
			{
				continue;
			}
			if (InTriangle(U(a), V(a), U(b), V(b), U(c), V(c), U(v), V(v)))
			{
				return false;
			}
		}
		return true;
	}
}
