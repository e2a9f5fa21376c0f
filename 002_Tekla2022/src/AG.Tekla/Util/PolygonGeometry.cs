/*
 * Static 2D geometry helpers on Point2 and Vector2D: turn and dot tests on point triples, line
 * intersection with results rounded to whole coordinates through a clamped conversion, segment
 * crossing tests built on the orientation sign, closest point on a segment, and a crossing-parity
 * point-in-polygon test. The orientation helper feeds both the crossing test and the polygon test,
 * and the clamped conversion's overflow value is how segment intersection signals failure.
 */
using System;
using Tekla.Structures.Geometry3d;

internal static class PolygonGeometry
{
    private static readonly string StrWrongRoundingValue = StringPool.GetString(744416987);
    /// <summary>
    /// Проверяет, что значение находится в диапазоне, чтобы оно успешно округлилось к long.
    /// </summary>
    /// <param name="aVal">Значение для проверки.</param>
    /// <exception cref="Exception"></exception>
    internal static void EnsureInRange(int aVal)
    {
        // Accepts -8 through 8 inclusive; anything else throws with the pooled message.
        if (aVal < -8 || aVal > 8)
            throw new Exception(StrWrongRoundingValue);
    }
    /// <summary>
    /// Возвращает значение, равно ли double значениею 0 (исходя из эпсилонки).
    /// </summary>
    /// <param name="aValue">Double-значение</param>
    /// <returns>Результат сравнения double со значением 0.</returns>
    internal static bool IsNearZero(double aValue)
    {
        // Fixed absolute tolerance, independent of the value's magnitude.
        return Math.Abs(aValue) <= 1e-12;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static double Orientation(Point2 aPoint, Point2 aInnerPoint,
        Point2 aOuterPoint)
    {
        // Cross product of (inner - point) and (outer - inner): p=(0,0), inner=(1,0), outer=(1,1)
        // gives 1, a left turn; a right turn gives a negative value, and collinear points give 0.
        double dx1 = aInnerPoint.X - aPoint.X;
        double dy1 = aInnerPoint.Y - aPoint.Y;
        double dx2 = aOuterPoint.Y - aInnerPoint.Y;
        double dy2 = aOuterPoint.X - aInnerPoint.X;
        return dx1 * dx2 - dy1 * dy2;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static double DotOrientation(Point2 aPoint, Point2 aInnerPoint,
        Point2 aOuterPoint)
    {
        // Dot product of (inner - point) and (outer - inner): positive when the path keeps going
        // forward, negative when it doubles back, 0 at a right angle.
        double dx1 = aInnerPoint.X - aPoint.X;
        double dy1 = aInnerPoint.Y - aPoint.Y;
        double dx2 = aOuterPoint.X - aInnerPoint.X;
        double dy2 = aOuterPoint.Y - aInnerPoint.Y;
        return dx1 * dx2 + dy2 * dy1;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static double Cross(Vector2D aA, Vector2D aB)
    {
        // The sign is opposite to the usual X*Y' - Y*X' form: a=(1,0), b=(0,1) gives -1.
        return aA.Y * aB.X - aB.Y * aA.X;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static double Dot(Vector2D aA, Vector2D aB)
    {
        return aA.X * aB.X + aA.Y * aB.Y;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static long ToLongClamped(double val)
    {
        // Both overflow directions return long.MaxValue, which TryIntersectSegments reads as
        // failure.
        if (val >= 2.305843009213694e+18)
            return long.MaxValue;
        if (val <= -2.305843009213694e+18)
            return long.MaxValue;
        return (long)Math.Round(val);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static bool TryIntersectSegments(Point2 p1, Point2 p2,
        Point2 p3, Point2 p4, out Point2 aIntersection)
    {
        double deltaY21 = p2.Y - p1.Y;
        double deltaX21 = p2.X - p1.X;
        double deltaY43 = p4.Y - p3.Y;
        double deltaX43 = p4.X - p3.X;
        // Zero means the two lines are parallel or coincident, so there is no single meeting
        // point.
        double denominator = deltaY21 * deltaX43 - deltaY43 * deltaX21;

        if (denominator == 0)
        {
            aIntersection = default;
            return false;
        }

        // Solves the two line equations; p1=(0,0), p2=(2,2), p3=(0,2), p4=(2,0) gives denominator
        // 8, cross1 0, cross2 4 and the point (1,1).
        double cross1 = deltaX21 * p1.Y - deltaY21 * p1.X;
        double cross2 = deltaX43 * p3.Y - deltaY43 * p3.X;

        aIntersection = new Point2(ToLongClamped((deltaX21 * cross2 - deltaX43 * cross1) / denominator),
            ToLongClamped((deltaY21 * cross2 - deltaY43 * cross1) / denominator));
        // Fails when either coordinate was clamped.
        return aIntersection.X != long.MaxValue && aIntersection.Y != long.MaxValue;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal static bool TryIntersectLines(Point2 p1, Point2 p2,
        Point2 p3, Point2 p4, out Vector2D aIntersection)
    {
        double deltaY21 = p2.Y - p1.Y;
        double deltaX21 = p2.X - p1.X;
        double deltaY43 = p4.Y - p3.Y;
        double deltaX43 = p4.X - p3.X;
        // Same solution as TryIntersectSegments but with the constants' signs reversed, and the
        // result is left unrounded as a Vector2D.
        double cross1 = deltaY21 * p1.X - deltaX21 * p1.Y;
        double cross2 = deltaY43 * p3.X - deltaX43 * p3.Y;
        double denominator = deltaY21 * deltaX43 - deltaY43 * deltaX21;

        if (denominator == 0)
        {
            aIntersection = default;
            return false;
        }

        aIntersection = new Vector2D((deltaX43 * cross1 - deltaX21 * cross2) / denominator, (deltaY43 * cross1 - deltaY21 * cross2) / denominator);
        return true;
    }

    internal static bool SegmentsCross(Point2 aPoint1, Point2 aPoint2,
        Point2 aPoint3, Point2 aPoint4, bool intersect_on_vertex_counts)
    {
        // With vertex touches counted, segments (0,0)-(2,0) and (1,0)-(1,1) give cp1=1, cp2=-1,
        // cp3=0, cp4=2, so they count as crossing.
        if (intersect_on_vertex_counts)
        {
            double cp1 = Orientation(aPoint1, aPoint3, aPoint4);
            double cp2 = Orientation(aPoint2, aPoint3, aPoint4);
            if (cp1 * cp2 > 0)
                return false;
            double cp3 = Orientation(aPoint3, aPoint1, aPoint2);
            double cp4 = Orientation(aPoint4, aPoint1, aPoint2);
            if (cp3 * cp4 > 0)
                return false;
            // All four orientations zero means the segments are collinear, which is not reported
            // as a crossing.
            return cp1 != 0 || cp2 != 0 || cp3 != 0 || cp4 != 0;
        }

        // Strict form: every product must be negative, so the T-touch above returns false.
        return Orientation(aPoint1, aPoint3, aPoint4) * Orientation(aPoint2, aPoint3, aPoint4) < 0 &&
               Orientation(aPoint3, aPoint1, aPoint2) * Orientation(aPoint4, aPoint1, aPoint2) < 0;
    }

    public static Point2 ClosestPointOnSegment(Point2 aPoint, Point2 aStartPoint,
        Point2 aEndPoint)
    {
        // A zero-length segment returns its start and avoids dividing by zero.
        if (aStartPoint.X == aEndPoint.X && aStartPoint.Y == aEndPoint.Y)
            return aStartPoint;

        double dx = aEndPoint.X - aStartPoint.X;
        double dy = aEndPoint.Y - aStartPoint.Y;

        // Projection parameter along the segment: start (0,0), end (10,0), point (3,5) gives u=0.3
        // and (3,0); point (-4,2) gives u=-0.4, clamped to 0, giving (0,0).
        double u = ((aPoint.X - aStartPoint.X) * dx +
                    (aPoint.Y - aStartPoint.Y) * dy) /
                   (dx * dx + dy * dy);

        if (u < 0) u = 0;
        else if (u > 1) u = 1;
        
        return new Point2(aStartPoint.X + Math.Round(u * dx), 
                                    aStartPoint.Y + Math.Round(u * dy));
    }

    /// <summary>
    /// PointInPolygon
    /// </summary>
    /// <param name="aPoint">PointInPolygon</param>
    /// <param name="aPolygon">Polygon</param>
    /// <returns>
    /// <list type="bullet">
    ///     <item>
    ///         <description>0: is on boundary.</description>
    ///     </item>
    ///     <item>
    ///         <description>1: true</description>
    ///     </item>
    ///     <item>
    ///         <description>2: False</description>
    ///     </item>
    /// </list>
    /// </returns>
    public static PointLocation LocatePointInPolygon(Point2 aPoint,
        PointList aPolygon)
    {
        int len = aPolygon.Count;
        int start = 0;
        // Fewer than three vertices is always reported as outside.
        if (len < 3)
            return PointLocation.IsOutside;

        // Skips leading vertices on the point's horizontal line; if every vertex lies on it, the
        // result is outside.
        while (start < len && aPolygon[start].Y == aPoint.Y)
            ++start;
        if (start == len)
            return PointLocation.IsOutside;

        // isAbove is true when the vertex's Y is less than the point's Y; the loop tracks which
        // side of that line the walk is on.
        var isAbove = aPolygon[start].Y < aPoint.Y;
        bool startingAbove = isAbove;
        int val = 0;
        int i = start + 1;
        int end = len;
        while (true)
        {
            // After reaching the end, the walk wraps once to cover vertices 0 up to start; it
            // stops when start is 0 or the wrap is already done.
            if (i == end)
            {
                if (end == 0 || start == 0)
                    break;

                end = start;
                i = 0;
            }

            // Skips vertices that stay on the current side, stopping at one on the line or on the
            // other side.
            if (isAbove)
                while (i < end && aPolygon[i].Y < aPoint.Y)
                    i++;
            else
                while (i < end && aPolygon[i].Y > aPoint.Y)
                    i++;

            if (i == end) continue;

            var pt = aPolygon[i];
            Point2 prevPt;
            if (i > 0)
                prevPt = aPolygon[i - 1];
            else
                prevPt = aPolygon[len - 1];
            if (pt.Y == aPoint.Y)
            {
                // A vertex equal to the point, or a horizontal edge whose ends lie on either side
                // of the point's X, puts the point on the boundary.
                if ((pt.X == aPoint.X) || (pt.Y == prevPt.Y && aPoint.X < prevPt.X != aPoint.X < pt.X))
                    return PointLocation.IsOn;
                i++;
                if (i == start)
                    break;

                continue;
            }
            // Only edges reaching the point's X or further left can toggle parity; an edge with
            // both ends to the left toggles directly.
            if (aPoint.X >= pt.X || aPoint.X >= prevPt.X)
            {
                if (aPoint.X > prevPt.X && aPoint.X > pt.X)
                    val = 1 - val;
                else
                {
                    // Otherwise the orientation of the edge against the point decides the toggle,
                    // and 0 means the point lies on the edge.
                    double d = Orientation(prevPt, pt, aPoint);
                    if (d == 0)
                        return PointLocation.IsOn;
                    if ((d < 0) == isAbove)
                        val = 1 - val;
                }
            }

            isAbove = !isAbove;

            i++;
        }

        // When the walk ends on a different side than it began, the closing edge into the current
        // vertex is tested the same way.
        if (isAbove != startingAbove)
        {
            if (i == len)
                i = 0;
            double d1;
            if (i == 0)
                d1 = Orientation(aPolygon[len - 1], aPolygon[0], aPoint);
            else
                d1 = Orientation(aPolygon[i - 1], aPolygon[i], aPoint);
            if (d1 == 0)
                return PointLocation.IsOn;
            if ((d1 < 0) == isAbove)
                val = 1 - val;
        }
        return val == 0 ? PointLocation.IsOutside : PointLocation.IsInside;
    }
}
