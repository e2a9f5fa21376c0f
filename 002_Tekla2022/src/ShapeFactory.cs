/*
 * Builds a square of side size centred on (x, y) as top-left and bottom-right corners, with y
 * growing upward; for example (10, 20, 4) gives (8, 22) and (12, 18).
 */
using System.Collections.Generic;

internal static class ShapeFactory
{
    public static GeoCoordinates CreateRange(double x, double y, double size)
    {
        double[] topLeft = new double[] { x - size / 2d, y + size / 2d };
        double[] bottomRight = new double[] { x + size / 2d, y - size / 2d };
        return new GeoCoordinates(new List<double[]>(new double[][] { topLeft, bottomRight }));
    }
} // ShapeFactory
