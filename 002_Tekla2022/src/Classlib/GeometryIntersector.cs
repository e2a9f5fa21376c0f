/*
 * Finds where a 2D segment, or the full circle of an arc, crosses the four edges of a box's X/Y
 * extent. For a segment, each edge is written as a line a·x + b·y = c and solved against the
 * segment's line by Cramer's rule. A result is kept only if it lies within that edge's range and
 * on the segment. For an arc, each edge is a parametric segment p + t·v with t in [0,1], solved
 * against a circle whose radius is the distance from centre to start point. The arc's sweep is
 * never checked.
 */
using System;
using System.Collections.Generic;

internal sealed class GeometryIntersector
{
	public static List<Point2D> SegmentBoundsIntersections(BoundingBox3 rectangle, Segment line)
	{
		List<Point2D> list = new List<Point2D>();
		// The bottom edge y = Min.Y is written as 0·x + w·y = w·Min.Y, where w is the width.
		// Example: box (0,0)-(4,2) and segment (1,-1)-(1,3) give A=4, B=0, C=4 and determinant 16,
		// so the point is (1,0). A segment through a corner adds that corner once for each edge it
		// meets.
		Point2D? point = IntersectLines(line, 0.0, rectangle.Max.X - rectangle.Min.X, (rectangle.Max.X - rectangle.Min.X) * rectangle.Min.Y);
		if (point.HasValue && rectangle.Min.X <= point.Value.X && point.Value.X <= rectangle.Max.X && IsOnSegment(line, point.Value))
		{
			list.Add(point.Value);
		}
		// Top edge, y = Max.Y, in the same form.
		point = IntersectLines(line, 0.0, rectangle.Max.X - rectangle.Min.X, (rectangle.Max.X - rectangle.Min.X) * rectangle.Max.Y);
		if (point.HasValue && rectangle.Min.X <= point.Value.X && point.Value.X <= rectangle.Max.X && IsOnSegment(line, point.Value))
		{
			list.Add(point.Value);
		}
		// Left edge x = Min.X, written as h·x + 0·y = h·Min.X, where h is the height. A zero
		// height makes the determinant zero, so no point is found.
		point = IntersectLines(line, rectangle.Max.Y - rectangle.Min.Y, 0.0, (rectangle.Max.Y - rectangle.Min.Y) * rectangle.Min.X);
		if (point.HasValue && rectangle.Min.Y <= point.Value.Y && point.Value.Y <= rectangle.Max.Y && IsOnSegment(line, point.Value))
		{
			list.Add(point.Value);
		}
		// Right edge, x = Max.X.
		point = IntersectLines(line, rectangle.Max.Y - rectangle.Min.Y, 0.0, (rectangle.Max.Y - rectangle.Min.Y) * rectangle.Max.X);
		if (point.HasValue && rectangle.Min.Y <= point.Value.Y && point.Value.Y <= rectangle.Max.Y && IsOnSegment(line, point.Value))
		{
			list.Add(point.Value);
		}
		return list;
	}

	public static List<Point2D> SegmentPolygonIntersections(BoundingBox3 extentRectangle, ArcElement arc)
	{
		List<Point2D> list = new List<Point2D>();
		// The edges run from Min along +X and +Y, then from Max along −X and −Y, so t from 0 to 1
		// covers each side exactly once.
		list.AddRange(IntersectCircle(arc.StartPoint, arc.Center, extentRectangle.Min.X, extentRectangle.Min.Y, extentRectangle.Max.X - extentRectangle.Min.X, 0.0));
		list.AddRange(IntersectCircle(arc.StartPoint, arc.Center, extentRectangle.Min.X, extentRectangle.Min.Y, 0.0, extentRectangle.Max.Y - extentRectangle.Min.Y));
		list.AddRange(IntersectCircle(arc.StartPoint, arc.Center, extentRectangle.Max.X, extentRectangle.Max.Y, -(extentRectangle.Max.X - extentRectangle.Min.X), 0.0));
		list.AddRange(IntersectCircle(arc.StartPoint, arc.Center, extentRectangle.Max.X, extentRectangle.Max.Y, 0.0, -(extentRectangle.Max.Y - extentRectangle.Min.Y)));
		return list;
	}

	private static bool IsOnSegment(Segment line, Point2D point)
	{
		// The point already lies on the segment's infinite line, so checking that it falls inside
		// both coordinate ranges of the endpoints is enough.
		if (((line.Start.X <= point.X && point.X <= line.End.X) || (line.End.X <= point.X && point.X <= line.Start.X)) && ((line.Start.Y >= point.Y && line.End.Y <= point.Y) || (line.Start.Y <= point.Y && line.End.Y >= point.Y)))
		{
			return true;
		}
		return false;
	}

	private static Point2D? IntersectLines(Segment line, double b1, double b2, double b3)
	{
		// The segment's line in the form A·x + B·y = C, built from its two endpoints.
		double lineA = line.End.Y - line.Start.Y;
		double lineB = line.Start.X - line.End.X;
		double lineC = lineA * line.Start.X + lineB * line.Start.Y;
		double determinant = lineA * b2 - b1 * lineB;
		// Parallel lines, or a zero-length edge or segment, give an exact zero determinant and no
		// point.
		if (determinant == 0.0)
		{
			return null;
		}
		// Both coordinates are rounded to 10 decimal places before the caller's range checks.
		return new Point2D(Math.Round((b2 * lineC - lineB * b3) / determinant, 10), Math.Round((lineA * b3 - b1 * lineC) / determinant, 10));
	}

	private static List<Point2D> IntersectCircle(Point2D startArcPoint, Point2D arcCenterPoint, double p1X, double p1Y, double vectorX, double vectorY)
	{
		List<Point2D> list = new List<Point2D>();
		// The radius is the distance from the centre to the start point. Only the start point is
		// used.
		double radius = Math.Sqrt((arcCenterPoint.X - startArcPoint.X) * (arcCenterPoint.X - startArcPoint.X) + (arcCenterPoint.Y - startArcPoint.Y) * (arcCenterPoint.Y - startArcPoint.Y));
		// Substituting p + t·v into (x−cx)² + (y−cy)² = r² gives quadA·t² + quadB·t + quadC = 0.
		double quadA = vectorX * vectorX + vectorY * vectorY;
		double quadB = 2.0 * (vectorX * (p1X - arcCenterPoint.X) + vectorY * (p1Y - arcCenterPoint.Y));
		double quadC = (p1X - arcCenterPoint.X) * (p1X - arcCenterPoint.X) + (p1Y - arcCenterPoint.Y) * (p1Y - arcCenterPoint.Y) - radius * radius;
		double discriminant = quadB * quadB - 4.0 * quadA * quadC;
		// An exact zero discriminant means a tangent with one root. A zero-length edge makes every
		// coefficient zero except possibly quadC. If quadC is also zero, t is NaN, which fails the
		// range check and adds nothing.
		if (discriminant == 0.0)
		{
			double t = (0.0 - quadB) / (2.0 * quadA);
			if (0.0 <= t && t <= 1.0)
			{
				list.Add(new Point2D(p1X + vectorX * t, p1Y + vectorY * t));
			}
		}
		else if (discriminant > 0.0)
		{
			// With two roots, each is kept only if t lies in [0,1], so the result holds zero, one
			// or two points for this edge.
			double root = Math.Sqrt(discriminant);
			double t = (0.0 - quadB + root) / (2.0 * quadA);
			if (0.0 <= t && t <= 1.0)
			{
				list.Add(new Point2D(p1X + vectorX * t, p1Y + vectorY * t));
			}
			t = (0.0 - quadB - root) / (2.0 * quadA);
			if (0.0 <= t && t <= 1.0)
			{
				list.Add(new Point2D(p1X + vectorX * t, p1Y + vectorY * t));
			}
		}
		return list;
	}
}
