/*
 * Splits a simple polygon into triangles by ear clipping and returns index triples into the
 * caller's point array. Triangulate(points, keepOrientation) normalizes orientation by
 * GetSignedArea, stores the points in Points and links them into a circular chain whose nodes
 * carry original indices; the private loop then clips ears until two nodes remain. Points is read
 * by ContainsOtherPoint and by the loop limits, so it must be set before the chain is walked.
 */
using System;
using System.Collections.Generic;

internal sealed class PolygonTriangulator
{
    public Point2D[] Points;
    private ChainNode _head;
    /// <summary>
    /// Start value for the bounding box; an empty array leaves it untouched, giving width and
    /// height of -2e10.
    /// </summary>
    public static float LargeValue = 1e+10f;

    private bool IsConvex(Point2D origin, Point2D first, Point2D second, bool reversed)
    {
        // Coincident points, by Point2D equality, never count as a convex turn.
        if (second == origin || first == origin)
        {
            return false;
        }

        Point2D toFirst = first - origin;
        Point2D toSecond = second - origin;
        toFirst.Normalize();
        toSecond.Normalize();
        double cross = Point2D.Cross(toFirst, toSecond);

        // The reversed flag widens the threshold from -1e-05 to 1e-05, so nearly collinear corners
        // also count as convex.
        if (reversed)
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

    private bool IsInsideTriangle(Point2D first, Point2D second, Point2D third, Point2D point, bool reversed)
    {
        // A point is inside only when no edge test puts it on the convex side; in lenient mode
        // points lying on an edge count as outside.
        if (IsConvex(second, first, point, reversed))
        {
            return false;
        }
        if (IsConvex(third, second, point, reversed))
        {
            return false;
        }
        if (IsConvex(first, third, point, reversed))
        {
            return false;
        }
        return true;
    }

    private bool ContainsOtherPoint(Point2D first, Point2D second, Point2D third, bool reversed)
    {
        // Checks every input point, not only those still in the chain; points equal to a corner
        // are ignored, so duplicate vertices never block an ear.
        foreach (Point2D point in Points)
        {
            if (point != first && point != second && point != third && IsInsideTriangle(first, second, third, point, reversed))
            {
                return true;
            }
        }
        return false;
    }

    public void GetBounds(out float width, out float height)
    {
        GetBounds(Points, out width, out height);
    }

    public void GetBounds(Point2D[] points, out float width, out float height)
    {
        Point2D min = new Point2D(LargeValue, LargeValue);
        Point2D max = new Point2D(-LargeValue, -LargeValue);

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
        return Math.Abs(GetSignedArea(Points));
    }

    public double GetSignedArea(Point2D[] points)
    {
        double area = 0d;
        // Fans triangles out from points[0]; fewer than three points give 0, and an empty array
        // throws.
        Point2D origin = points[0];
        for (int i = 1; i < points.Length - 1; i++)
        {
            Point2D current = points[i];
            Point2D next = points[i + 1];
            area += Point2D.Cross(next - origin, current - origin);
        }
        return area * 0.5;
    }

    public int[] Triangulate(Point2D[] points, bool keepOrientation)
    {
        double area = GetSignedArea(points);

        // Negative area: the points are stored reversed and the chain gets reversed indices, so
        // Points[i] maps back to points.Length - 1 - i; for four points, Points[0] is points[3]
        // and its node carries 3.
        if (area < 0d)
        {
            Points = new Point2D[points.Length];
            for (int i = points.Length - 1; i >= 0; i--)
            {
                Points[i] = points[points.Length - 1 - i];
            }
            _head = BuildChain(Points, true);
        }
        else
        {
            Points = points;
            _head = BuildChain(points, false);
        }

        int[] indices = Triangulate(_head);

        if (area < 0d && keepOrientation)
        {
            // Reversal flipped each triangle's winding; swapping its second and third index
            // restores the input's orientation, so (3, 2, 1) becomes (3, 1, 2).
            int[] reordered = new int[indices.Length];
            for (int i = 0; i < indices.Length / 3; i++)
            {
                reordered[i * 3] = indices[i * 3];
                reordered[i * 3 + 1] = indices[i * 3 + 2];
                reordered[i * 3 + 2] = indices[i * 3 + 1];
            }
            return reordered;
        }

        return indices;
    }

    /// <summary>
    /// Needs at least two points: with one, node stays null and the closing link throws.
    /// </summary>
    private ChainNode BuildChain(Point2D[] points, bool reversed)
    {
        ChainNode head = new ChainNode();
        ChainNode current = head;
        ChainNode node = null;

        current.Payload = points[0];
        current.Index = reversed ? points.Length - 1 : 0;

        for (int i = 1; i < points.Length; i++)
        {
            node = new ChainNode();
            node.Index = reversed ? points.Length - i - 1 : i;
            current.Next = node;
            node.Payload = points[i];
            current = node;
        }

        node.Next = head;
        return head;
    }

    private int[] Triangulate(ChainNode head)
    {
        List<int> indices = new List<int>();
        ChainNode current = head;
        int iterations = 0;

        // Caps the loop at 100 passes per point so a polygon with no clippable ear still ends,
        // returning only the triangles found; after 30 passes per point the containment test turns
        // lenient.
        while (iterations < 100 * Points.Length)
        {
            iterations++;
            Point2D first = current.Payload;
            Point2D second = current.Next.Payload;
            Point2D third = current.Next.Next.Payload;

            if (IsConvex(first, second, third, false) && !ContainsOtherPoint(first, second, third, iterations > 30 * Points.Length))
            {
                indices.Add(current.Index);
                indices.Add(current.Next.Index);
                indices.Add(current.Next.Next.Index);
                // Unlinks the middle corner; the loop then moves on from the old third corner.
                current.Next = current.Next.Next;
            }

            // Two nodes left means the last triangle was clipped; a completed run over n points
            // yields n - 2 triangles, so 6 indices for a square.
            if (ReferenceEquals(current.Next.Next, current))
            {
                break;
            }

            current = current.Next;
        }

        return indices.ToArray();
    }
}
