/*
 * Small 2D geometry helpers: they reject NaN or infinite coordinates, create a reset affine
 * transform, and turn point lists, rectangles or transformed boxes into bounding boxes. Each box
 * result comes from feeding points one by one to Extend on a newly constructed box.
 */
using System.Collections.Generic;

internal sealed class GeometryHelpers
{
    public static bool IsInvalidDouble(double value)
    {
        if (double.IsInfinity(value))
        {
            return true;
        }

        return double.IsNaN(value);
    }

    public static bool IsInvalidPoint(Point2D point)
    {
        if (IsInvalidDouble(point.X))
        {
            return true;
        }

        return IsInvalidDouble(point.Y);
    }

    public static AffineTransform CreateBuilder()
    {
        AffineTransform transform = new AffineTransform();
        transform.Reset();
        return transform;
    }

    public static BoundingBox3 BuildPolyline(List<Point2D> points)
    {
        BoundingBox3 box = new BoundingBox3();
        foreach (Point2D point in points)
        {
            box.Extend(point);
        }

        return box;
    }

    public static BoundingBox3 CreateRectangle(double x, double y, double width, double height)
    {
        return new BoundingBox3(new Point2D(x, y), new Point2D(x + width, y + height));
    }

    public static BoundingBox3 TranslateShape(BoundingBox3 box, AffineTransform transform)
    {
        BoundingBox3 result = new BoundingBox3();
        result.Extend(transform.TransformPoint(box.Min));
        result.Extend(transform.TransformPoint(box.Max));
        // All four corners go through the transform, not just Min and Max, because a rotation can
        // move the other two corners outside the span of those two.
        result.Extend(transform.TransformPoint(new Point2D(box.Min.X, box.Max.Y)));
        result.Extend(transform.TransformPoint(new Point2D(box.Max.X, box.Min.Y)));
        return result;
    }
} // GeometryHelpers
