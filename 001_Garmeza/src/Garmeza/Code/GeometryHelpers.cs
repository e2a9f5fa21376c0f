/*
 * Provides static helpers for 2D geometry. They reject non-finite numbers, build an AffineMatrix,
 * and create, fit and transform axis-aligned BoundingBox2 boxes.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class GeometryHelpers
{
    public static bool IsNotFinite(double value)
    {
        return double.IsInfinity(value) || double.IsNaN(value);
    }

    public static bool IsNotFinite(Vector2D v)
    {
        return GeometryHelpers.IsNotFinite(v.X) || GeometryHelpers.IsNotFinite(v.Y);
    }

    public static AffineMatrix CreateBuilder()
    {
        AffineMatrix result = new AffineMatrix();
        result.Reset();
        return result;
    }

    /// <summary>
    /// Fits a BoundingBox2 around the points by including each one in turn. An empty list returns a
    /// newly constructed box that was never extended.
    /// </summary>
    public static BoundingBox2 ToPolyline(List<Vector2D> points)
    {
        Vector2D pointA = default(Vector2D);
        BoundingBox2 result = new BoundingBox2();
        foreach (Vector2D pointB in points)
        {
            pointA = pointB;
            result.Include(pointA);
        }
        return result;
    }

    public static BoundingBox2 CreateSegment(double x, double y, double intersectionBoundingBoxWidth, double intersectionBoundingBoxHeight)
    {
        // The box runs from corner (x, y) by width and height, so (1, 2, 3, 4) gives (1, 2) to (4,
        // 6).
        return new BoundingBox2(new Vector2D(x, y), new Vector2D(x + intersectionBoundingBoxWidth, y + intersectionBoundingBoxHeight));
    }

    /// <summary>
    /// Transforms all four corners and fits a new box around them. After a rotation or shear, the
    /// images of Min and Max alone may not enclose the transformed rectangle.
    /// </summary>
    public static BoundingBox2 TransformSegment(BoundingBox2 bb, AffineMatrix transform)
    {
        BoundingBox2 result = new BoundingBox2();
        result.Include(transform.Transform(bb.Min));
        result.Include(transform.Transform(bb.Max));
        result.Include(transform.Transform(new Vector2D(bb.Min.X, bb.Max.Y)));
        result.Include(transform.Transform(new Vector2D(bb.Max.X, bb.Min.Y)));
        return result;
    }
}
