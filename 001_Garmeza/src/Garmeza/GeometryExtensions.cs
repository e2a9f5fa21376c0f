using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

/// <summary>
/// Conversions between Tekla's points and vectors and the plug-in's own geometry types
/// (the same helpers as 002's TeklaPlugin/Extensions/GeometryExtensions.cs, under the names that 001 calls).
/// </summary>
public static class GeometryExtensions
{
    public static Vector3D ToPoint3d(this Point point)
    {
        return new Vector3D(point.X, point.Y, point.Z);
    }

    public static Point ToPoint(this Vector3D point)
    {
        return new Point(point.X, point.Y, point.Z);
    }

    public static Vector ToVector(this Point point)
    {
        return new Vector(point);
    }

    /// <summary>The point in metres (Tekla's current distance unit converted).</summary>
    public static Vector2D ToPoint2d(this Vector2D point)
    {
        return new Vector2D(UnitConverter.ToInternalDistance(point.X), UnitConverter.ToInternalDistance(point.Y));
    }

    public static Vector DivideBy(this Point point, double divisor)
    {
        var result = new Vector();
        result.X = divisor == 0 || point.X == 0 ? 0 : point.X / divisor;
        result.Y = divisor == 0 || point.Y == 0 ? 0 : point.Y / divisor;
        result.Z = divisor == 0 || point.Z == 0 ? 0 : point.Z / divisor;
        return result;
    }

    public static Vector MultiplyBy(this Point point, double factor)
    {
        var result = new Vector();
        result.X = point.X * factor;
        result.Y = point.Y * factor;
        result.Z = point.Z * factor;
        return result;
    }

    public static ArrayList ToArrayList<T>(this IEnumerable<T> enumerable)
    {
        return new ArrayList(new List<T>(enumerable));
    }
}
