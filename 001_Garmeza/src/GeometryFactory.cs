/*
 * Turns a center point and side length into a two-point line string holding a square's corners.
 */
using System.Collections.Generic;

internal static class GeometryFactory
{
    public static LineStringGeometry CreateBounds(double x, double y, double size)
    {
        // For example, x=10, y=20, size=4 gives (8, 22) and (12, 18).
        var topLeft = new[] { x - size / 2d, y + size / 2d };
        var bottomRight = new[] { x + size / 2d, y - size / 2d };
        return new LineStringGeometry(new List<double[]> { topLeft, bottomRight });
    }
}
