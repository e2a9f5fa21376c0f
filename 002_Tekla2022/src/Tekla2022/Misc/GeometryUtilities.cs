using System;
using Vertex = MeshTopology.Vertex;
using HalfEdge = MeshTopology.HalfEdge;

internal static class GeometryHelpers2
{

    //
    // Summary:
    //     Determines whether or not a winding value satisfies the given rule.
    //
    // Parameters:
    //   kind:
    //     ComparisonKind
    //
    //   value:
    //     Winding value to test.
    //
    // Returns:
    //     boolean, true if the comparison succeeds.
    public static bool EvaluateRelation(ComparisonKind kind, int value)
    {
        switch (kind)
        {
            case ComparisonKind.EvenOdd: return (value & 1) == 1;
            case ComparisonKind.NonZero: return value != 0;
            case ComparisonKind.Positive: return value > 0;
            case ComparisonKind.Negative: return value < 0;
            case ComparisonKind.AbsGeqTwo: return value < -1 || value > 1;
            default: throw new System.Exception("Somehow reached the unreachable.");
        }
    }

    //
    // Summary:
    //     Determines whether or not three vertexes are ordered counter-clockwise or are collinear.
    //
    // Parameters:
    //   a:
    //     Vertex.
    //
    //   b:
    //     Vertex.
    //
    //   c:
    //     Vertex.
    //
    // Returns:
    //     True if the signed area of the triangle is not negative.
    public static bool IsInsideTriangle(Vertex a, Vertex b, Vertex c)
    {
        return a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y) >= 0f;
    }

    //
    // Summary:
    //     Determines whether or not both vertexes are the same.
    //
    // Parameters:
    //   a:
    //     Vertex.
    //
    //   b:
    //     Vertex.
    //
    // Returns:
    //     True if both vertexes' X and Y respectively are the same.
    public static bool HasSameCoordinates(Vertex a, Vertex b)
    {
        return a.x == b.x && a.y == b.y;
    }

    //
    // Summary:
    //     Determines whether or not the vertex a comes before vertex b,
    //     ordered by X and then by Y.
    //
    // Parameters:
    //   a:
    //     Vertex.
    //
    //   b:
    //     Vertex.
    //
    // Returns:
    //     True if the vertex a is on left, or level with b and not above it.
    public static bool IsOrderedBefore(Vertex a, Vertex b)
    {
        if (a.x < b.x)
        {
            return true;
        }
        if (a.x != b.x)
        {
            return false;
        }
        return a.y <= b.y;
    }

    public static float ComputeInterpolatedX(Vertex a, Vertex b, Vertex c)
    {
        float gapLeft = b.x - a.x;
        float gapRight = c.x - b.x;
        if (gapLeft + gapRight > 0f)
        {
            if (gapLeft < gapRight)
            {
                return b.y - a.y + (a.y - c.y) * (gapLeft / (gapLeft + gapRight));
            }
            return b.y - c.y + (c.y - a.y) * (gapRight / (gapLeft + gapRight));
        }
        return 0f;
    }

    public static float ComputeWeightedSlope(Vertex a, Vertex b, Vertex c)
    {
        float gapLeft = b.x - a.x;
        float gapRight = c.x - b.x;
        if (gapLeft + gapRight > 0f)
        {
            return (b.y - c.y) * gapLeft + (b.y - a.y) * gapRight;
        }
        return 0f;
    }

    //
    // Summary:
    //     Determines whether or not the vertex a comes before vertex b,
    //     ordered by Y and then by X.
    //
    // Parameters:
    //   a:
    //     Vertex.
    //
    //   b:
    //     Vertex.
    //
    // Returns:
    //     True if the vertex a is below, or level with b and not right of it.
    public static bool IsOrderedBeforeByY(Vertex a, Vertex b)
    {
        if (a.y < b.y)
        {
            return true;
        }
        if (a.y != b.y)
        {
            return false;
        }
        return a.x <= b.x;
    }

    public static float ComputeInterpolatedY(Vertex a, Vertex b, Vertex c)
    {
        float gapLeft = b.y - a.y;
        float gapRight = c.y - b.y;
        if (gapLeft + gapRight > 0f)
        {
            if (gapLeft < gapRight)
            {
                return b.x - a.x + (a.x - c.x) * (gapLeft / (gapLeft + gapRight));
            }
            return b.x - c.x + (c.x - a.x) * (gapRight / (gapLeft + gapRight));
        }
        return 0f;
    }

    public static float ComputeWeightedSlopeY(Vertex a, Vertex b, Vertex c)
    {
        float gapLeft = b.y - a.y;
        float gapRight = c.y - b.y;
        if (gapLeft + gapRight > 0f)
        {
            return (b.x - c.x) * gapLeft + (b.x - a.x) * gapRight;
        }
        return 0f;
    }

    public static bool IsStartBeforeEnd(HalfEdge edge)
    {
        return IsOrderedBefore(edge.GetVertex(), edge.Destination);
    }

    public static bool IsEndBeforeStart(HalfEdge edge)
    {
        return IsOrderedBefore(edge.Destination, edge.GetVertex());
    }

    public static float ComputeManhattanDistance(Vertex v1, Vertex v2)
    {
        return Math.Abs(v1.x - v2.x) + Math.Abs(v1.y - v2.y);
    }

    public static void Accumulate(HalfEdge dst, HalfEdge src)
    {
        dst.index += src.index;
        dst.Twin.index += src.Twin.index;
    }

    public static float BlendValues(float a, float x, float b, float y)
    {
        if (a < 0f)
        {
            a = 0f;
        }
        if (b < 0f)
        {
            b = 0f;
        }
        if (!(a <= b))
        {
            return y + (x - y) * (b / (a + b));
        }
        if (b != 0f)
        {
            return x + (y - x) * (a / (a + b));
        }

        return (x + y) / 2f; // === half average
    }

    private static void swap1(ref Vertex p1, ref Vertex p2)
    {
        Vertex tmp = p1;
        p1 = p2;
        p2 = tmp;
    }

    //
    // Summary:
    //     Computes the intersection point of the segments (o1, d1) and (o2, d2)
    //     and stores its coordinates in result.
    //
    // Parameters:
    //   o1:
    //     Start of the first segment.
    //
    //   d1:
    //     End of the first segment.
    //
    //   o2:
    //     Start of the second segment.
    //
    //   d2:
    //     End of the second segment.
    //
    //   result:
    //     Vertex receiving the computed coordinates.
    public static void InterpolateTriangle(Vertex o1, Vertex d1, Vertex o2, Vertex d2, Vertex result)
    {
        if (!IsOrderedBefore(o1, d1))
        {
            swap1(ref o1, ref d1);
        }
        if (!IsOrderedBefore(o2, d2))
        {
            swap1(ref o2, ref d2);
        }
        if (!IsOrderedBefore(o1, o2))
        {
            swap1(ref o1, ref o2);
            swap1(ref d1, ref d2);
        }

        if (!IsOrderedBefore(o2, d1))
        {
            result.x = (o2.x + d1.x) / 2f;
        }
        else if (IsOrderedBefore(d1, d2))
        {
            float first = ComputeInterpolatedX(o1, o2, d1);
            float second = ComputeInterpolatedX(o2, d1, d2);
            if (first + second < 0f)
            {
                first = -first;
                second = -second;
            }
            result.x = BlendValues(first, o2.x, second, d1.x);
        }
        else
        {
            float first = ComputeWeightedSlope(o1, o2, d1);
            float second = -ComputeWeightedSlope(o1, d2, d1);
            if (first + second < 0f)
            {
                first = -first;
                second = -second;
            }
            result.x = BlendValues(first, o2.x, second, d2.x);
        }

        if (!IsOrderedBeforeByY(o1, d1))
        {
            swap1(ref o1, ref d1);
        }
        if (!IsOrderedBeforeByY(o2, d2))
        {
            swap1(ref o2, ref d2);
        }
        if (!IsOrderedBeforeByY(o1, o2))
        {
            swap1(ref o1, ref o2);
            swap1(ref d1, ref d2);
        }

        if (!IsOrderedBeforeByY(o2, d1))
        {
            result.y = (o2.y + d1.y) / 2f;
        }
        else if (IsOrderedBeforeByY(d1, d2))
        {
            float first = ComputeInterpolatedY(o1, o2, d1);
            float second = ComputeInterpolatedY(o2, d1, d2);
            if (first + second < 0f)
            {
                first = -first;
                second = -second;
            }
            result.y = BlendValues(first, o2.y, second, d1.y);
        }
        else
        {
            float first = ComputeWeightedSlopeY(o1, o2, d1);
            float second = -ComputeWeightedSlopeY(o1, d2, d1);
            if (first + second < 0f)
            {
                first = -first;
                second = -second;
            }
            result.y = BlendValues(first, o2.y, second, d2.y);
        }
    }
}
