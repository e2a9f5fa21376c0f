/*
 * Extension helpers for Tekla geometry and non-generic collections: copying coordinates between
 * Vector32, Point and Vector, converting values to metric through UnitConverter, component-wise
 * vector arithmetic, and typed walks over IEnumerator results. The enumerator helpers advance the
 * enumerator they are given and never reset it, so an enumerator is used up by the first helper
 * that reads it. ExcludeTypes and WhereOfType are lazy iterators and do nothing until their result
 * is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Solid;
using Point = Tekla.Structures.Geometry3d.Point;

public static class GeometryExtensions
{
    public static bool IsInsideBox(this ISolid solid, AABB box)
    {
        return true;
    }

    public static Point ToPoint(this Vector32 point)
    {
        return new Point(point.X, point.Y, point.Z);
    }

    public static Point Unitize(this Point point)
    {
        return UnitConverter.ToMetricVectorFromPoint(point);
    }

    public static Vector Unitize(this Vector point)
    {
        return UnitConverter.ToMetricVector(point);
    }

    /// <summary>
    /// Each axis goes through the double overload, so X and Y get the same length conversion as a
    /// single value.
    /// </summary>
    public static Point2D Unitize(this Point2D point)
    {
        return new Point2D(Unitize(point.X), Unitize(point.Y));
    }

    public static double Unitize(this double value)
    {
        return UnitConverter.ToMetricLength(value);
    }

    private static void AddTriangles(this Mesh mesh)
    {
        switch (mesh.Points.Count)
        {
            case 3:
                mesh.AddTriangle(0, 1, 2);
                break;
            case 4:
                mesh.AddTriangle(0, 1, 2);
                mesh.AddTriangle(2, 3, 0);
                break;
        }
    }

    public static int[] GetTriangleIndices(this Mesh mesh)
    {
        // The array has one slot per entry in mesh.Triangles, and each entry is cast to int. An
        // empty triangle list gives an empty array.
        var indices = new int[mesh.Triangles.Count];
        for (var i = 0; i < indices.Length; ++i)
            indices[i] = (int)mesh.Triangles[i];

        return indices;
    }

    public static Vector32 ToXyzPoint(this Point point)
    {
        return new Vector32(point.X, point.Y, point.Z);
    }

    /// <summary>
    /// ToList reads the sequence once at call time, so later changes to a lazy source do not show
    /// up in the ArrayList.
    /// </summary>
    public static ArrayList ToArrayList<T>(this IEnumerable<T> enumerable)
    {
        return new ArrayList(enumerable.ToList());
    }

    public static T[] CopySubArray<T>(this T[] data, int index, int length)
    {
        var result = new T[length];
        // Array.Copy throws if index plus length runs past the end of data. For example, data {a,
        // b, c, d} with index 1 and length 2 gives {b, c}; length 0 gives an empty array.
        Array.Copy(data, index, result, 0, length);
        return result;
    }

    /// <summary>
    /// Items that are not a T, including null, are skipped rather than causing a cast failure.
    /// </summary>
    public static List<T> ToListOfType<T>(this IEnumerator enumerator)
    {
        var list = new List<T>();
        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            if (item is T)
            {
                var element = (T)item;
                list.Add(element);
            }
        }
        return list;
    }

    /// <summary>
    /// Takes only the first item and casts it without a type check, so a non-T first item throws.
    /// An empty enumerator returns default(T).
    /// </summary>
    public static T FirstOrDefaultItem<T>(this IEnumerator enumerator)
    {
        while (enumerator.MoveNext())
            return (T)enumerator.Current;

        return default(T);
    }

    /// <summary>
    /// The cast happens before the predicate runs, so unlike ToListOfType an item that is not a T
    /// throws instead of being skipped. If nothing matches, it returns default(T).
    /// </summary>
    public static T FirstOrDefaultItem<T>(this IEnumerator enumerator, Func<T, bool> predicate)
    {
        while (enumerator.MoveNext())
        {
            if (predicate((T)enumerator.Current))
                return (T)enumerator.Current;
        }

        return default(T);
    }

    /// <summary>
    /// Matches exact runtime types only, so a subclass of a listed type still passes. Nulls are
    /// dropped, and each kept item is cast to T, which throws if it is not one.
    /// </summary>
    public static IEnumerable<T> ExcludeTypes<T>(this IEnumerator enumerator, Type[] type)
    {
        while (enumerator.MoveNext())
        {
            if (enumerator.Current == null)
                continue;

            var refType = enumerator.Current.GetType();
            if (!type.Contains(refType))
                yield return (T)enumerator.Current;
        }
    }

    public static IEnumerable<T> WhereOfType<T>(this IEnumerator enumerator, Func<T, bool> predicate)
    {
        // Because this is an iterator, these argument checks run on the first MoveNext of the
        // result, not when the method is called.
        if (enumerator == null)
            throw new ArgumentException(StringPool.GetString(744365848));
        if (predicate == null)
            throw new ArgumentException(StringPool.GetString(744365833));

        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            if (!(item is T))
                continue;

            var element = (T)item;
            if (!predicate(element))
                continue;

            yield return element;
        }
    }

    public static bool HasSameCoordinates(this Grid grid, Grid other)
    {
        // Each coordinate is compared with plain == and no tolerance, so all three must match
        // exactly.
        var xEqual = grid.CoordinateX == other.CoordinateX;
        var yEqual = grid.CoordinateY == other.CoordinateY;
        var zEqual = grid.CoordinateZ == other.CoordinateZ;
        return xEqual && yEqual && zEqual;
    }

    public static PropertyInfo[] GetAllProperties(this Type type)
    {
        // Static properties of base classes are not returned, because FlattenHierarchy is not set.
        return type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static |
                                  BindingFlags.Instance);
    }

    public static Vector ToVector(this Point point)
    {
        return new Vector(point);
    }

    public static Vector ToVector(this Vector32 point)
    {
        return new Vector(point.X, point.Y, point.Z);
    }

    public static Vector DividedBy(this Point point, double divisor)
    {
        var result = new Vector();
        // A zero divisor gives 0 on every axis instead of infinity or NaN, and a zero component
        // also short-circuits to 0. For example, (4, 0, -6) divided by 2 gives (2, 0, -3), and
        // divided by 0 gives (0, 0, 0).
        result.X = divisor == 0 || point.X == 0 ? 0 : point.X / divisor;
        result.Y = divisor == 0 || point.Y == 0 ? 0 : point.Y / divisor;
        result.Z = divisor == 0 || point.Z == 0 ? 0 : point.Z / divisor;
        return result;
    }

    public static Vector ScaledBy(this Point point, double factor)
    {
        var result = new Vector();
        result.X = point.X * factor;
        result.Y = point.Y * factor;
        result.Z = point.Z * factor;
        return result;
    }

    /// <summary>
    /// Computes a - b component-wise, the same as Subtract. For example, (5, 2, 1) minus (1, 1, 1)
    /// gives (4, 1, 0).
    /// </summary>
    public static Vector Difference(this Vector a, Vector b)
    {
        var result = new Vector();
        result.X = a.X - b.X;
        result.Y = a.Y - b.Y;
        result.Z = a.Z - b.Z;
        return result;
    }

    public static Vector Negate(this Vector a)
    {
        return new Vector(a.X * -1, a.Y * -1, a.Z * -1);
    }

    public static Vector Subtract(this Vector a, Vector b)
    {
        return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public static Vector Add(this Vector a, Vector b)
    {
        return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    }
}
