/*
 * Geometric helpers for planar mesh code: winding-number rules, orientation and ordering tests,
 * signed distances of a vertex from a chord, and the placement of the crossing point of two edges.
 * Points are ordered by X then Y, or by Y then X, and the transposed helpers repeat the X-based
 * formulas with the axes swapped. ApplyMonotoneInterpolation combines them to compute each
 * coordinate of the crossing separately.
 */
using System;

internal static class GeometryPredicates
{
    public static bool EvaluateComparison(ComparisonKind kind, int value)
    {
        switch (kind)
        {
            case ComparisonKind.Odd:
                // Works for negatives too: -3 & 1 is 1 in two's complement, so Odd on -3 is true.
                // Any kind not listed below throws.
                return (value & 1) == 1;
            case ComparisonKind.NonZero:
                return value != 0;
            case ComparisonKind.Positive:
                return value > 0;
            case ComparisonKind.Negative:
                return value < 0;
            case ComparisonKind.AbsAtLeastTwo:
                return value >= 2 || value <= -2;
            default:
                throw new Exception(StringTable.Get(-260589008));
        }
    }

    public static bool IsPointInTriangle(Mesh.Point2D u, Mesh.Point2D v, Mesh.Point2D w)
    {
        // Twice the signed area of u, v, w, true when zero or positive; (0,0), (1,0), (0,1) gives
        // 1.
        return u.X * (v.Y - w.Y) + v.X * (w.Y - u.Y) + w.X * (u.Y - v.Y) >= 0f;
    }

    public static bool IsSamePoint(Mesh.Point2D a, Mesh.Point2D b)
    {
        return a.X == b.X && a.Y == b.Y;
    }

    public static bool IsLexicallyLessOrEqual(Mesh.Point2D a, Mesh.Point2D b)
    {
        return a.X < b.X || (a.X == b.X && a.Y <= b.Y);
    }

    /// <summary>
    /// For u, v, w ordered by X, returns how far v lies above the line u-w at v.X, interpolating
    /// from the nearer end. Example: u (0,0), v (1,2), w (3,0) gives 2; zero X span gives 0.
    /// </summary>
    public static float ComputeSweepDelta(Mesh.Point2D u, Mesh.Point2D v, Mesh.Point2D w)
    {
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

    /// <summary>
    /// Same sign as ComputeSweepDelta, scaled by the X span and without division: the example
    /// points give 2 times 3, that is 6.
    /// </summary>
    public static float ComputeSweepArea(Mesh.Point2D u, Mesh.Point2D v, Mesh.Point2D w)
    {
        float gapLeft = v.X - u.X;
        float gapRight = w.X - v.X;
        if (gapLeft + gapRight > 0f)
        {
            return (v.Y - w.Y) * gapLeft + (v.Y - u.Y) * gapRight;
        }
        return 0f;
    }

    public static bool IsVerticallyOrdered(Mesh.Point2D a, Mesh.Point2D b)
    {
        return a.Y < b.Y || (a.Y == b.Y && a.X <= b.X);
    }

    public static float ComputeTransposedSweepDelta(Mesh.Point2D u, Mesh.Point2D v, Mesh.Point2D w)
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

    public static float ComputeTransposedSweepArea(Mesh.Point2D u, Mesh.Point2D v, Mesh.Point2D w)
    {
        float gapLeft = v.Y - u.Y;
        float gapRight = w.Y - v.Y;
        if (gapLeft + gapRight > 0f)
        {
            return (v.X - w.X) * gapLeft + (v.X - u.X) * gapRight;
        }
        return 0f;
    }

    public static bool IsStartBeforeEnd(Mesh.Edge edge)
    {
        // True when the edge's destination is lexically at or before its origin.
        return IsLexicallyLessOrEqual(edge.GetDestination(), edge.Origin);
    }

    public static bool IsEndBeforeStart(Mesh.Edge edge)
    {
        return IsLexicallyLessOrEqual(edge.Origin, edge.GetDestination());
    }

    public static float ComputeManhattanDistance(Mesh.Point2D a, Mesh.Point2D b)
    {
        return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
    }

    public static void AccumulateWeights(Mesh.Edge target, Mesh.Edge source)
    {
        // Each direction keeps its own count: source adds to target, and source's twin adds to
        // target's twin.
        target.Winding += source.Winding;
        target.Twin.Winding += source.Twin.Winding;
    }

    /// <summary>
    /// Negative weights clamp to 0, and the result lies weightA/(weightA+weightB) of the way from x
    /// to y. Weights 1 and 3 between 0 and 4 give 1. Each branch uses the fraction that is at most
    /// one half, and two zero weights give the midpoint.
    /// </summary>
    public static float BlendWeighted(float weightA, float x, float weightB, float y)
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

    private static void Swap(ref Mesh.Point2D a, ref Mesh.Point2D b)
    {
        Mesh.Point2D temp = a;
        a = b;
        b = temp;
    }

    /// <summary>
    /// Writes into result the estimated crossing of segments o1-d1 and o2-d2. Each segment is
    /// oriented first, then the pair is swapped so that o1 comes before o2.
    /// </summary>
    public static void ApplyMonotoneInterpolation(Mesh.Point2D o1, Mesh.Point2D d1, Mesh.Point2D o2, Mesh.Point2D d2, Mesh.Point2D result)
    {
        if (!IsLexicallyLessOrEqual(o1, d1))
        {
            Swap(ref o1, ref d1);
        }
        if (!IsLexicallyLessOrEqual(o2, d2))
        {
            Swap(ref o2, ref d2);
        }
        if (!IsLexicallyLessOrEqual(o1, o2))
        {
            Swap(ref o1, ref o2);
            Swap(ref d1, ref d2);
        }

        // o2 past d1 means the X ranges do not overlap, so the midpoint of the gap is used.
        if (!IsLexicallyLessOrEqual(o2, d1))
        {
            result.X = (o2.X + d1.X) / 2f;
        }
        else if (IsLexicallyLessOrEqual(d1, d2))
        {
            // In the interleaved case o1 ≤ o2 ≤ d1 ≤ d2, the two distances weight the blend.
            // Flipping both when their sum is negative leaves BlendWeighted's clamp to handle any
            // single negative weight.
            float z1 = ComputeSweepDelta(o1, o2, d1);
            float z2 = ComputeSweepDelta(o2, d1, d2);
            if (z1 + z2 < 0f)
            {
                z1 = -z1;
                z2 = -z2;
            }
            result.X = BlendWeighted(z1, o2.X, z2, d1.X);
        }
        else
        {
            // Here the second edge lies within the first, so o2 and d2 are measured against o1-d1,
            // with d2's sign reversed.
            float z1 = ComputeSweepArea(o1, o2, d1);
            float z2 = -ComputeSweepArea(o1, d2, d1);
            if (z1 + z2 < 0f)
            {
                z1 = -z1;
                z2 = -z2;
            }
            result.X = BlendWeighted(z1, o2.X, z2, d2.X);
        }

        // The same steps repeat for Y, reordering by Y then X and using the transposed helpers.
        if (!IsVerticallyOrdered(o1, d1))
        {
            Swap(ref o1, ref d1);
        }
        if (!IsVerticallyOrdered(o2, d2))
        {
            Swap(ref o2, ref d2);
        }
        if (!IsVerticallyOrdered(o1, o2))
        {
            Swap(ref o1, ref o2);
            Swap(ref d1, ref d2);
        }

        if (!IsVerticallyOrdered(o2, d1))
        {
            result.Y = (o2.Y + d1.Y) / 2f;
            return;
        }

        if (IsVerticallyOrdered(d1, d2))
        {
            float z1 = ComputeTransposedSweepDelta(o1, o2, d1);
            float z2 = ComputeTransposedSweepDelta(o2, d1, d2);
            if (z1 + z2 < 0f)
            {
                z1 = -z1;
                z2 = -z2;
            }
            result.Y = BlendWeighted(z1, o2.Y, z2, d1.Y);
            return;
        }

        float area1 = ComputeTransposedSweepArea(o1, o2, d1);
        float area2 = -ComputeTransposedSweepArea(o1, d2, d1);
        if (area1 + area2 < 0f)
        {
            area1 = -area1;
            area2 = -area2;
        }
        result.Y = BlendWeighted(area1, o2.Y, area2, d2.Y);
    }
}
