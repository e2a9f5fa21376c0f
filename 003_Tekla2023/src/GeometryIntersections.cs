/*
 * Finds where a straight segment or a circle crosses the four sides of an axis-aligned box. Both
 * public methods go side by side through the box and collect the hits in a list. Straight segments
 * are written as a*x + b*y = c and solved against each side's line by Cramer's rule. Circles are
 * solved as a quadratic in the side's parameter t.
 */
using System;
using System.Collections.Generic;

internal sealed class GeometryIntersections
{
    public static List<Point2D> IntersectWithLine(BoundingBox box, LineSegment line)
    {
        // Each side is passed as a*x + b*y = c. For the bottom side a = 0, b = width and c = width
        // * Min.Y, so the line reduces to y = Min.Y. A hit counts only if it lies within the
        // side's span and within the segment's own extent. A corner hit can pass two side checks
        // and so appear twice.
        var points = new List<Point2D>();
        var width = box.Max.X - box.Min.X;
        var height = box.Max.Y - box.Min.Y;

        var point = IntersectLines(line, 0d, width, width * box.Min.Y);
        if (point.HasValue
            && box.Min.X <= point.Value.X && point.Value.X <= box.Max.X
            && IsWithinSegment(line, point.Value))
        {
            points.Add(point.Value);
        }

        point = IntersectLines(line, 0d, width, width * box.Max.Y);
        if (point.HasValue
            && box.Min.X <= point.Value.X && point.Value.X <= box.Max.X
            && IsWithinSegment(line, point.Value))
        {
            points.Add(point.Value);
        }

        // For the vertical sides b is zero and a = height, so the line reduces to x = Min.X.
        point = IntersectLines(line, height, 0d, height * box.Min.X);
        if (point.HasValue
            && box.Min.Y <= point.Value.Y && point.Value.Y <= box.Max.Y
            && IsWithinSegment(line, point.Value))
        {
            points.Add(point.Value);
        }

        point = IntersectLines(line, height, 0d, height * box.Max.X);
        if (point.HasValue
            && box.Min.Y <= point.Value.Y && point.Value.Y <= box.Max.Y
            && IsWithinSegment(line, point.Value))
        {
            points.Add(point.Value);
        }

        return points;
    }

    public static List<Point2D> IntersectWithEdges(BoundingBox box, Edge edge)
    {
        var points = new List<Point2D>();
        var width = box.Max.X - box.Min.X;
        var height = box.Max.Y - box.Min.Y;

        // edge.gjh is passed as a point on the circle and edge.gjj as its centre. Each side is
        // given as a start corner plus a direction (dx, dy) whose length equals the side.
        points.AddRange(IntersectCircle(edge.gjh, edge.gjj, box.Min.X, box.Min.Y, width, 0d));
        points.AddRange(IntersectCircle(edge.gjh, edge.gjj, box.Min.X, box.Min.Y, 0d, height));
        points.AddRange(IntersectCircle(edge.gjh, edge.gjj, box.Min.X, box.Max.Y, width, 0d));
        points.AddRange(IntersectCircle(edge.gjh, edge.gjj, box.Max.X, box.Min.Y, 0d, height));

        return points;
    }

    /// <summary>
    /// Checks the point against the segment's x range and y range, accepting either endpoint order.
    /// </summary>
    private static bool IsWithinSegment(LineSegment line, Point2D point)
    {
        var withinX = (line.Start.X <= point.X && point.X <= line.End.X)
                      || (line.End.X <= point.X && point.X <= line.Start.X);
        if (!withinX)
        {
            return false;
        }

        return (line.Start.Y <= point.Y && point.Y <= line.End.Y)
               || (line.End.Y <= point.Y && point.Y <= line.Start.Y);
    }

    /// <summary>
    /// Writes the segment as lineA*x + lineB*y = lineC. A zero determinant means the lines are
    /// parallel or a side has zero length, so null is returned. Example: segment (0,0) to (2,2)
    /// against y = 1 on a box of width 4 gives determinant 8 and the point (1,1).
    /// </summary>
    private static Point2D? IntersectLines(LineSegment line, double a, double b, double c)
    {
        var lineA = line.End.Y - line.Start.Y;
        var lineB = line.Start.X - line.End.X;
        var lineC = lineA * line.Start.X + lineB * line.Start.Y;

        var determinant = lineA * b - a * lineB;
        if (determinant == 0d)
        {
            return null;
        }

        // Rounding to 10 decimals keeps hits computed on an endpoint or an edge from failing the
        // range checks by tiny float errors.
        var x = Math.Round((b * lineC - lineB * c) / determinant, 10);
        var y = Math.Round((lineA * c - a * lineC) / determinant, 10);
        return new Point2D(x, y);
    }

    private static List<Point2D> IntersectCircle(Point2D point, Point2D center, double originX, double originY, double dx, double dy)
    {
        var points = new List<Point2D>();

        // Substitutes origin + t*(dx,dy) into the circle equation, giving a*t^2 + b*t + c = 0.
        // Example: centre (0,0), radius 1, side from (-2,0) with dx = 4 gives a = 16, b = -16, c =
        // 3. The discriminant is 64, so t = 0.75 and 0.25, which are the points (1,0) and (-1,0).
        var radius = Math.Sqrt((point.X - center.X) * (point.X - center.X) + (point.Y - center.Y) * (point.Y - center.Y));
        var a = dx * dx + dy * dy;
        var b = 2d * (dx * (originX - center.X) + dy * (originY - center.Y));
        var c = (originX - center.X) * (originX - center.X) + (originY - center.Y) * (originY - center.Y) - radius * radius;
        var discriminant = b * b - 4d * a * c;

        double t;
        // A zero discriminant is a tangent and gives one point. A negative one gives none. A
        // zero-length side makes t NaN or infinite, which fails the [0,1] check.
        if (discriminant == 0d)
        {
            t = -b / (2d * a);
            if (0d <= t && t <= 1d)
            {
                points.Add(new Point2D(originX + dx * t, originY + dy * t));
            }
        }
        else if (discriminant > 0d)
        {
            var root = Math.Sqrt(discriminant);

            t = (-b + root) / (2d * a);
            if (0d <= t && t <= 1d)
            {
                points.Add(new Point2D(originX + dx * t, originY + dy * t));
            }

            t = (-b - root) / (2d * a);
            if (0d <= t && t <= 1d)
            {
                points.Add(new Point2D(originX + dx * t, originY + dy * t));
            }
        }

        return points;
    }
}
