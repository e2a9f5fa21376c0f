/*
 * Supplies planar tests and interpolation for mesh vertices: an orientation test, X-then-Y and
 * Y-then-X orderings, the signed offset of a middle vertex from the line through its neighbours,
 * and a weighted blend. InterpolateTriangleVertices chains them. It sorts two segments by one
 * ordering, measures offsets, blends endpoint coordinates for one coordinate of the result, then
 * repeats with the other ordering. The X-named and Y-named helpers mirror each other with the axes
 * swapped.
 */
using System;

/// <summary>
/// Comparison and interpolation helpers for mesh vertices and half-edges.
/// </summary>
internal static class GeometryHelper
{
	/// <summary>
	/// Tests an integer against a rule: EvenOdd is true for odd values, including negative ones,
	/// since the low bit is set in two's complement, and AbsGeqTwo is true for magnitudes of at
	/// least two. A value with no case reaches the exception.
	/// </summary>
	public static bool EvaluateCompare(ComparisonOp op, int value)
	{
		switch (op)
		{
			case ComparisonOp.EvenOdd:
				return (value & 1) == 1;
			case ComparisonOp.NonZero:
				return value != 0;
			case ComparisonOp.Positive:
				return value > 0;
			case ComparisonOp.Negative:
				return value < 0;
			case ComparisonOp.AbsGeqTwo:
				return value >= 2 || value <= -2;
		}

		throw new Exception(ResourceStrings.LookupString(-337272695));
	}

	public static bool IsCounterClockwise(MeshTopology.Vertex u, MeshTopology.Vertex v, MeshTopology.Vertex w)
	{
		// Sign of twice the signed triangle area; collinear or repeated points give zero and
		// return true.
		return u.X * (v.Y - w.Y) + v.X * (w.Y - u.Y) + w.X * (u.Y - v.Y) >= 0f;
	}

	public static bool IsSamePosition(MeshTopology.Vertex a, MeshTopology.Vertex b)
	{
		return a.X == b.X && a.Y == b.Y;
	}

	public static bool IsBeforeByX(MeshTopology.Vertex a, MeshTopology.Vertex b)
	{
		// Lexicographic order, X first then Y; equal positions count as before, so coincident
		// vertices pass the test in both directions.
		return a.X < b.X || (a.X == b.X && a.Y <= b.Y);
	}

	public static float InterpolateY(MeshTopology.Vertex u, MeshTopology.Vertex v, MeshTopology.Vertex w)
	{
		// Returns v.Y minus the Y of line u–w at v.X, expecting u.X <= v.X <= w.X; measuring from
		// the nearer endpoint keeps the fraction at most one half. Example u=(0,0), v=(1,2),
		// w=(3,0): gaps 1 and 2, result 2. A non-positive total gap returns 0.
		float gapLeft = v.X - u.X;
		float gapRight = w.X - v.X;
		if (gapLeft + gapRight > 0f)
		{
			if (gapLeft < gapRight)
			{
				return v.Y - u.Y + (u.Y - w.Y) * (gapLeft / (gapLeft + gapRight));
			}
			return v.Y - w.Y + (w.Y - u.Y) * (gapRight / (gapLeft + gapRight));
		}
		return 0f;
	}

	public static float CrossValueY(MeshTopology.Vertex u, MeshTopology.Vertex v, MeshTopology.Vertex w)
	{
		float gapLeft = v.X - u.X;
		float gapRight = w.X - v.X;
		if (gapLeft + gapRight > 0f)
		{
			// Same sign as InterpolateY but multiplied by the total gap, so no division is needed:
			// for the example above (2-0)*1 + (2-0)*2 = 6 = 2*3.
			return (v.Y - w.Y) * gapLeft + (v.Y - u.Y) * gapRight;
		}
		return 0f;
	}

	public static bool IsBeforeByY(MeshTopology.Vertex a, MeshTopology.Vertex b)
	{
		return a.Y < b.Y || (a.Y == b.Y && a.X <= b.X);
	}

	/// <summary>
	/// Mirror of InterpolateY with the axes swapped: horizontal offset of v from line u–w at v.Y.
	/// </summary>
	public static float InterpolateX(MeshTopology.Vertex u, MeshTopology.Vertex v, MeshTopology.Vertex w)
	{
		float gapLeft = v.Y - u.Y;
		float gapRight = w.Y - v.Y;
		if (gapLeft + gapRight > 0f)
		{
			if (gapLeft < gapRight)
			{
				return v.X - u.X + (u.X - w.X) * (gapLeft / (gapLeft + gapRight));
			}
			return v.X - w.X + (w.X - u.X) * (gapRight / (gapLeft + gapRight));
		}
		return 0f;
	}

	public static float CrossValueX(MeshTopology.Vertex u, MeshTopology.Vertex v, MeshTopology.Vertex w)
	{
		float gapLeft = v.Y - u.Y;
		float gapRight = w.Y - v.Y;
		if (gapLeft + gapRight > 0f)
		{
			return (v.X - w.X) * gapLeft + (v.X - u.X) * gapRight;
		}
		return 0f;
	}

	public static bool IsFirstEdgeBefore(MeshTopology.HalfEdge edge)
	{
		// True when the origin of the mate precedes this edge's origin in the X-then-Y order.
		return IsBeforeByX(edge.GetOriginOfMate(), edge.Origin);
	}

	public static bool IsSecondEdgeBefore(MeshTopology.HalfEdge edge)
	{
		return IsBeforeByX(edge.Origin, edge.GetOriginOfMate());
	}

	public static float ManhattanDistance(MeshTopology.Vertex a, MeshTopology.Vertex b)
	{
		return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
	}

	public static void AddWeights(MeshTopology.HalfEdge target, MeshTopology.HalfEdge source)
	{
		target.Index += source.Index;
		target.Mate.Index += source.Mate.Index;
	}

	/// <summary>
	/// Returns (x*weightB + y*weightA)/(weightA+weightB) after clamping negatives to zero, so a
	/// larger weightB pulls the result toward x; weights 1 and 3 with x=0, y=4 give 1. Each branch
	/// starts from the value whose fraction is at most one half, and two zero weights give the
	/// midpoint rather than dividing by zero.
	/// </summary>
	public static float Blend(float weightA, float x, float weightB, float y)
	{
		if (weightA < 0f)
		{
			weightA = 0f;
		}
		if (weightB < 0f)
		{
			weightB = 0f;
		}
		if (!(weightA <= weightB))
		{
			return y + (x - y) * (weightB / (weightA + weightB));
		}
		if (weightB != 0f)
		{
			return x + (y - x) * (weightA / (weightA + weightB));
		}
		return (x + y) / 2f;
	}

	private static void Swap(ref MeshTopology.Vertex a, ref MeshTopology.Vertex b)
	{
		MeshTopology.Vertex temp = a;
		a = b;
		b = temp;
	}

	public static void InterpolateTriangleVertices(
		MeshTopology.Vertex origin1,
		MeshTopology.Vertex destination1,
		MeshTopology.Vertex origin2,
		MeshTopology.Vertex destination2,
		MeshTopology.Vertex result)
	{
		// Sorts each segment's endpoints, then swaps whole segments so origin1 comes first; only
		// the local parameters are reordered.
		if (!IsBeforeByX(origin1, destination1))
		{
			Swap(ref origin1, ref destination1);
		}
		if (!IsBeforeByX(origin2, destination2))
		{
			Swap(ref origin2, ref destination2);
		}
		if (!IsBeforeByX(origin1, origin2))
		{
			Swap(ref origin1, ref origin2);
			Swap(ref destination1, ref destination2);
		}

		// If segment 2 starts after segment 1 ends, the ranges don't overlap and the midpoint of
		// the gap is used.
		if (!IsBeforeByX(origin2, destination1))
		{
			result.X = (origin2.X + destination1.X) / 2f;
		}
		else if (IsBeforeByX(destination1, destination2))
		{
			// Partial overlap: the inner endpoints origin2 and destination1 are blended by their
			// offsets from the other segment. Example (0,0)-(4,4) and (1,3)-(5,-1): offsets 2 and
			// 4, Blend(2, 1, 4, 4) = 2, where y=x meets y=4-x.
			float first = InterpolateY(origin1, origin2, destination1);
			float second = InterpolateY(origin2, destination1, destination2);
			// Flipping both signs makes the sum non-negative, so Blend, which clamps negatives to
			// zero, keeps the larger magnitude.
			if (first + second < 0f)
			{
				first = -first;
				second = -second;
			}
			result.X = Blend(first, origin2.X, second, destination1.X);
		}
		else
		{
			// Segment 2 lies inside segment 1's range, so both its endpoints are measured against
			// segment 1; the second value is negated so the two weights share a sign when the
			// segments cross.
			float first = CrossValueY(origin1, origin2, destination1);
			float second = -CrossValueY(origin1, destination2, destination1);
			if (first + second < 0f)
			{
				first = -first;
				second = -second;
			}
			result.X = Blend(first, origin2.X, second, destination2.X);
		}

		// The Y coordinate repeats the same steps under the Y-then-X order, so the endpoints are
		// sorted again from scratch.
		if (!IsBeforeByY(origin1, destination1))
		{
			Swap(ref origin1, ref destination1);
		}
		if (!IsBeforeByY(origin2, destination2))
		{
			Swap(ref origin2, ref destination2);
		}
		if (!IsBeforeByY(origin1, origin2))
		{
			Swap(ref origin1, ref origin2);
			Swap(ref destination1, ref destination2);
		}

		if (!IsBeforeByY(origin2, destination1))
		{
			result.Y = (origin2.Y + destination1.Y) / 2f;
			return;
		}

		if (IsBeforeByY(destination1, destination2))
		{
			float first = InterpolateX(origin1, origin2, destination1);
			float second = InterpolateX(origin2, destination1, destination2);
			if (first + second < 0f)
			{
				first = -first;
				second = -second;
			}
			result.Y = Blend(first, origin2.Y, second, destination1.Y);
			return;
		}

		float crossFirst = CrossValueX(origin1, origin2, destination1);
		float crossSecond = -CrossValueX(origin1, destination2, destination1);
		if (crossFirst + crossSecond < 0f)
		{
			crossFirst = -crossFirst;
			crossSecond = -crossSecond;
		}
		result.Y = Blend(crossFirst, origin2.Y, crossSecond, destination2.Y);
	}
}
