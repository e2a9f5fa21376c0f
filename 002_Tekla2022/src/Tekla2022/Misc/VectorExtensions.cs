/*
 * Converts a SharpFont FTVector to a Point2D, one coordinate at a time.
 */
using SharpFont;

internal static class VectorExtensions
{
    public static Point2D ToPointD(this FTVector vector)
    {
        return new Point2D(vector.X.ToDouble(), vector.Y.ToDouble());
    }
}
