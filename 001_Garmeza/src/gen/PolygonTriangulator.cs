/*
 * Triangulates a simple polygon by ear clipping over a circular ring of PathNode values and
 * returns vertex indices in groups of three. Triangulate(points, flipWinding) measures the signed
 * area first. When the area is negative it reverses the points into Vertices. It then builds the
 * ring and runs the clipping loop, whose containment tests read Vertices. Vertices and ring are
 * instance fields overwritten by every call, so one instance cannot triangulate two polygons at
 * once.
 */
using System;
using System.Collections.Generic;

internal sealed class PolygonTriangulator
{
	public Vector2D[] Vertices;

	private PathNode ring;

	/// <summary>
	/// Seed for the min and max corners in MeasureBounds, so coordinates beyond ±1e10 never move
	/// them.
	/// </summary>
	public static float Infinity = 1e+10f;

	private bool SegmentsIntersect(Vector2D start, Vector2D end, Vector2D edgeStart, Vector2D edgeEnd)
	{
		Vector2D direction = end - start;
		Vector2D edge = edgeEnd - edgeStart;
		Vector2D normal = new Vector2D(-edge.Y, edge.X);
		double t = (Vector2D.Dot(normal, start) - Vector2D.Dot(normal, edgeStart)) / Vector2D.Dot(normal, direction);
		if (t >= 0d && t <= 1d)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the cross product of the unit vectors origin→first and origin→second is
	/// below -1e-5, or below 1e-5 when inclusive, so inclusive also accepts near-collinear
	/// directions; either endpoint equal to origin yields false.
	/// </summary>
	private bool IsConvexTurn(Vector2D origin, Vector2D first, Vector2D second, bool inclusive)
	{
		if (second == origin || first == origin)
		{
			return false;
		}
		Vector2D a = first - origin;
		Vector2D b = second - origin;
		a.Normalize();
		b.Normalize();
		double cross = Vector2D.Cross(a, b);
		if (inclusive)
		{
			if (cross < 1e-05)
			{
				return true;
			}
		}
		else if (cross < -1e-05)
		{
			return true;
		}
		return false;
	}

	private bool IsInsideTriangle(Vector2D a, Vector2D b, Vector2D c, Vector2D point, bool inclusive)
	{
		// A point counts as inside only when none of the three edge checks reports a turn; with
		// inclusive set, points on or near an edge count as outside.
		if (IsConvexTurn(b, a, point, inclusive))
		{
			return false;
		}
		if (IsConvexTurn(c, b, point, inclusive))
		{
			return false;
		}
		if (IsConvexTurn(a, c, point, inclusive))
		{
			return false;
		}
		return true;
	}

	private bool ContainsAnyVertex(Vector2D a, Vector2D b, Vector2D c, bool inclusive)
	{
		foreach (Vector2D vertex in Vertices)
		{
			// Vertices equal in value to a corner are skipped, so duplicates never block their own
			// ear.
			if (vertex != a && vertex != b && vertex != c && IsInsideTriangle(a, b, c, vertex, inclusive))
			{
				return true;
			}
		}
		return false;
	}

	public void MeasureBounds(out float width, out float height)
	{
		MeasureBounds(Vertices, out width, out height);
	}

	public void MeasureBounds(Vector2D[] points, out float width, out float height)
	{
		Vector2D min = new Vector2D(Infinity, Infinity);
		Vector2D max = new Vector2D(-Infinity, -Infinity);
		// With an empty array the seeds survive, and width and height both come out as -2e10.
		for (int i = 0; i < points.Length; i++)
		{
			if (points[i].X < min.X)
			{
				min.X = points[i].X;
			}
			if (points[i].Y < min.Y)
			{
				min.Y = points[i].Y;
			}
			if (points[i].X > max.X)
			{
				max.X = points[i].X;
			}
			if (points[i].Y > max.Y)
			{
				max.Y = points[i].Y;
			}
		}
		width = (float)(max.X - min.X);
		height = (float)(max.Y - min.Y);
	}

	public double GetArea()
	{
		return Math.Abs(GetArea(Vertices));
	}

	public double GetArea(Vector2D[] points)
	{
		double sum = 0d;
		// Fan sum anchored at points[0]; fewer than three points give 0, and an empty array throws
		// here.
		Vector2D origin = points[0];
		for (int i = 1; i < points.Length - 1; i++)
		{
			Vector2D current = points[i];
			Vector2D next = points[i + 1];
			sum += Vector2D.Cross(next - origin, current - origin);
		}
		return sum * 0.5;
	}

	public int[] Triangulate(Vector2D[] points, bool flipWinding)
	{
		double area = GetArea(points);
		if (area < 0d)
		{
			// For 4 points, Vertices[0] becomes points[3], and BuildRing gives that node Index 3,
			// so the returned indices still refer to the caller's array.
			Vertices = new Vector2D[points.Length];
			for (int i = points.Length - 1; i >= 0; i--)
			{
				Vertices[i] = points[points.Length - 1 - i];
			}
			ring = BuildRing(Vertices, true);
		}
		else
		{
			Vertices = points;
			ring = BuildRing(points, false);
		}
		int[] indices = Triangulate(ring);
		// Only reversed input is flipped: swapping each triangle's last two indices turns (0,1,2)
		// into (0,2,1).
		if (area < 0d && flipWinding)
		{
			int[] flipped = new int[indices.Length];
			for (int i = 0; i < indices.Length / 3; i++)
			{
				flipped[i * 3] = indices[i * 3];
				flipped[i * 3 + 1] = indices[i * 3 + 2];
				flipped[i * 3 + 2] = indices[i * 3 + 1];
			}
			return flipped;
		}
		return indices;
	}

	/// <summary>
	/// Each node's Parent links to the next point, and the last node links back to the head,
	/// forming a cycle; reversed maps position i to index Length-1-i.
	/// </summary>
	private PathNode BuildRing(Vector2D[] points, bool reversed)
	{
		PathNode head = new PathNode();
		PathNode current = head;
		PathNode node = null;
		current.Point = points[0];
		if (reversed)
		{
			current.Index = points.Length - 1;
		}
		else
		{
			current.Index = 0;
		}
		for (int i = 1; i < points.Length; i++)
		{
			node = new PathNode();
			if (reversed)
			{
				node.Index = points.Length - i - 1;
			}
			else
			{
				node.Index = i;
			}
			current.Parent = node;
			node.Point = points[i];
			current = node;
		}
		node.Parent = head;
		return head;
	}

	private int[] Triangulate(PathNode start)
	{
		List<int> indices = new List<int>();
		PathNode node = start;
		int iteration = 0;
		// Caps the loop at 100 passes per vertex. After 30 passes per vertex the containment test
		// becomes inclusive, so vertices touching an edge stop blocking an ear.
		while (iteration < 100 * Vertices.Length)
		{
			iteration++;
			Vector2D a = node.Point;
			Vector2D b = node.Parent.Point;
			Vector2D c = node.Parent.Parent.Point;
			if (IsConvexTurn(a, b, c, false) && !ContainsAnyVertex(a, b, c, iteration > 30 * Vertices.Length))
			{
				indices.Add(node.Index);
				indices.Add(node.Parent.Index);
				indices.Add(node.Parent.Parent.Index);
				// Unlinks the middle vertex from the ring once its ear is emitted.
				node.Parent = node.Parent.Parent;
			}
			// Two nodes pointing at each other means one edge is left; a square ends here after
			// two triangles.
			if (node.Parent.Parent == node)
			{
				break;
			}
			node = node.Parent;
		}
		return indices.ToArray();
	}
}
