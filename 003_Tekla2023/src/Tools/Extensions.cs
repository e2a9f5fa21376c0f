/*
 * Extension methods that convert points between Tekla's Point, Vector and Vector3D, copy geometry
 * values, do component-wise vector arithmetic, slice arrays and read non-generic IEnumerator
 * sequences into typed lists, first matches or filtered streams. Each method stands alone and no
 * state is shared between them. The IEnumerator helpers advance the enumerator they are given, so
 * any item they pass over is consumed, and a second call on the same enumerator continues from
 * where the first stopped.
 */
using Tekla.Structures.Geometry3d;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Solid;
using System.Reflection;
using System;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Model;
using Tekla.Structures;

public static class GeometryExtensions
{
    public static bool HasSolidBounds(this ISolid solid, AABB aabb) => true;

    #region Vector/Point
    public static Vector3D ToCustomPoint(this Point point) => new Vector3D(point.X, point.Y, point.Z);
    public static Point Duplicate(this Point point) => GeometryConverter.ogn(point);
    public static Vector Duplicate(this Vector vector) => GeometryConverter.ogn(vector);
    public static Point2D Duplicate(this Point2D point) => new Point2D(point.X.Duplicate(), point.Y.Duplicate());
    public static double Duplicate(this double value) => GeometryConverter.ogn(value);
    /// <summary>
    /// Adds triangles only when the mesh has 3 or 4 points; any other count adds nothing. Four
    /// points are split along the 0–2 diagonal into (0,1,2) and (2,3,0).
    /// </summary>
    private static void AddTriangles(this Tekla.Structures.Model.UI.Mesh mesh)
    {
        int count = mesh.Points.Count;
        switch (count)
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
    /// <summary>
    /// Copies the Triangles collection into a new array, casting each element to int, so the result
    /// has exactly Triangles.Count entries.
    /// </summary>
    public static int[] GetTriangleIndices(this Tekla.Structures.Model.UI.Mesh mesh)
    {
        var array = new int[mesh.Triangles.Count];

        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (int)mesh.Triangles[i];
        }

        return array;
    }
    public static Point ToGeometryPoint(this Vector3D point) => new Point(point.X, point.Y, point.Z);
    #endregion
    #region IEnumberable to ArrayList
    public static ArrayList ToArrayList<T>(this IEnumerable<T> items) => new ArrayList(items.ToList());
    #endregion
    #region Array
    /// <summary>
    /// Array.Copy throws when index plus length runs past the source. For a five-item array, index
    /// 3 and length 2 return items 3 and 4.
    /// </summary>
    public static T[] Slice<T>(this T[] items, int index, int length)
    {
        T[] newItems = new T[length];
        Array.Copy(items, index, newItems, 0, length);
        return newItems;
    }
    #endregion
    #region IEnumerator
    /// <summary>
    /// Reads the enumerator to its end and keeps only items of type T. Nulls and items of other
    /// types are skipped rather than cast.
    /// </summary>
    public static List<T> ToTypedList<T>(this IEnumerator items)
    {
        var returnList = new List<T>();

        while (items.MoveNext())
        {
            var item = items.Current;
            if (item is T t)
                returnList.Add((T)t);
        }

        return returnList;
    }
    /// <summary>
    /// Advances just once. An empty enumerator gives default(T), and a first item that is not a T
    /// throws on the cast.
    /// </summary>
    public static T GetFirst<T>(this IEnumerator items)
    {
        if (items.MoveNext())
        {
            return (T)items.Current;
        }

        return default(T);
    }
    /// <summary>
    /// Each item is cast before the predicate runs, so an item that is not a T throws instead of
    /// being skipped. On a match the enumerator stays on that item.
    /// </summary>
    public static T GetFirst<T>(this IEnumerator items, Func<T, bool> contains)
    {
        while (items.MoveNext())
        {
            if (contains((T)items.Current))
            {
                return (T)items.Current;
            }
        }

        return default(T);
    }
    #endregion
    #region Enumerator
    /// <summary>
    /// The local iterator defers all work until the result is enumerated. Types are matched
    /// exactly, so subclasses of a listed type still pass, and nulls are dropped.
    /// </summary>
    public static IEnumerable<T> WhereNotOfTypes<T>(this IEnumerator items, params Type[] types)
    {
        IEnumerable<T> getItems()
        {
            while (items.MoveNext())
            {
                if (items.Current == null)
                    continue;

                var type = items.Current.GetType();
                if (types.Contains(type))
                    continue;

                yield return (T)items.Current;
            }
        }

        return getItems();
    }

    /// <summary>
    /// Because this method is itself an iterator, the null checks run on the first MoveNext of the
    /// result, not when it is called.
    /// </summary>
    public static IEnumerable<T> WhereMatching<T>(this IEnumerator items, Func<T, bool> Where)
    {
        if (items == null)
            throw new ArgumentException(StringTable.GetString(-260649260));
        if (Where == null)
            throw new ArgumentException(StringTable.GetString(-260649275));

        while (items.MoveNext())
        {
            if (items.Current is T item && Where(item))
                yield return item;
        }
    }
    #endregion

    #region IfcGrid
    /// <summary>
    /// True only when all three coordinate members compare equal with ==.
    /// </summary>
    public static bool HasSameCoordinates(this Grid grid, Grid second)
    {
        var x = grid.CoordinateX == second.CoordinateX;
        var y = grid.CoordinateY == second.CoordinateY;
        var z = grid.CoordinateZ == second.CoordinateZ;

        return x && y && z;
    }
    #endregion

    #region Reflection
    public static PropertyInfo[] GetAllProperties(this Type type) => type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);
    #endregion
    /// <summary>
    /// Uses the Vector constructor that takes a Point, giving a vector with the same X, Y and Z.
    /// </summary>
    public static Vector ToVector(this Point point) => new Vector(point);
    public static Vector ToVector(this Vector3D point) => new Vector(point.X, point.Y, point.Z);
    /// <summary>
    /// Do not divide zero.
    /// </summary>
    public static Vector DivideBy(this Point a, double b) => new Vector(
        b == 0 || a.X == 0 ? 0 : a.X / b,
        b == 0 || a.Y == 0 ? 0 : a.Y / b,
        b == 0 || a.Z == 0 ? 0 : a.Z / b);
    public static Vector Scale(this Point point, double value) => new Vector(
        point.X * value,
        point.Y * value,
        point.Z * value);
    /// <summary>
    /// Gives the same component-wise result as Subtract.
    /// </summary>
    public static Vector Difference(this Vector vector, Vector other) => new Vector(vector.X - other.X, vector.Y - other.Y, vector.Z - other.Z);
    /// <summary>
    /// Flips the sign of every component, so (1,-2,0) becomes (-1,2,0).
    /// </summary>
    public static Vector Negate(this Vector a)
    {
        double x = a.X * -1;
        double y = a.Y * -1;
        double z = a.Z * -1;

        return new Vector(x, y, z);
    }
    public static Vector Subtract(this Vector vector, Vector other) => new Vector(vector.X - other.X, vector.Y - other.Y, vector.Z - other.Z);
    public static Vector Add(this Vector vector, Vector other) => new Vector(vector.X + other.X, vector.Y + other.Y, vector.Z + other.Z);
}
