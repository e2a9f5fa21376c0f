/*
 * Converts lengths, points, vectors and 2D segments between the unit currently selected in Tekla
 * Structures and meters, and formats points as comma-separated text. Each conversion reads
 * Distance.CurrentUnitType on every call, so results follow the user's current unit setting.
 * ToInternal* methods divide or multiply into meters, and ToDisplay* methods apply the inverse
 * factor. The vector and segment helpers convert each coordinate through the single-value or point
 * conversions.
 */
using System;
using System.Globalization;

// ReSharper disable once CheckNamespace
public static class UnitConverter
{
    /// <summary>
    /// LCID 1033 is en-US, and passing false ignores user overrides, so the decimal separator stays
    /// a period and cannot clash with the comma used between coordinates.
    /// </summary>
    public static readonly NumberFormatInfo NumberFormat = new CultureInfo(1033, false)
        .NumberFormat;

    /// <summary>
    /// Fixed-point with 20 decimals, so 1.5 is written as "1.50000000000000000000" and never in
    /// exponent notation.
    /// </summary>
    private static readonly string s_floatFormat = "f20";

    public static Tekla.Structures.Geometry3d.Vector ToInternalVector(
        Tekla.Structures.Geometry3d.Vector p1
    )
    {
        // Any argument that is not a Point, including null, fails the pattern and throws
        // InvalidCastException rather than ArgumentNullException.
        if (p1 is not Tekla.Structures.Geometry3d.Point p) { throw new InvalidCastException(); }

        return ToInternalPoint(p);
    }

    public static Vector3D ToInternalCoordinate(Vector3D cur)
    {
        return new Vector3D(
            ToInternalDistance(cur.X),
            ToInternalDistance(cur.Y),
            ToInternalDistance(cur.Z)
        );
    }

    public static double ToInternalDistance(double cur)
    {
        // Zero is the same length in every unit, so it skips the unit lookup.
        if (0.0 == cur) { return cur; }

        // The result is in meters: 2500 in millimeters gives 2.5, and 10 in inches gives 0.254. A
        // unit type not listed here returns the input unchanged.
        switch (Tekla.Structures.Datatype.Distance.CurrentUnitType)
        {
            case Tekla.Structures.Datatype.Distance.UnitType.Millimeter:
                return cur / 1000;
            case Tekla.Structures.Datatype.Distance.UnitType.Centimeter:
                return cur / 100;
            case Tekla.Structures.Datatype.Distance.UnitType.Meter:
                return (cur);
            case Tekla.Structures.Datatype.Distance.UnitType.Inch:
                return (cur * 0.0254);
            case Tekla.Structures.Datatype.Distance.UnitType.Foot:
                return (cur * 0.3048);
        }

        return cur;
    }

    public static Segment2 ToInternalSegment(Segment2 segment)
    {
        // Each endpoint is converted on its own, and a new segment is built from the two.
        var start = ToInternalPoint2D(segment.GetStart());
        var end = ToInternalPoint2D(segment.GetEnd());
        return new Segment2(start, end);
    }

    public static Point2D ToInternalPoint2D(Point2D cur)
    {
        return new Point2D(
            ToInternalDistance(cur.GetX()),
            ToInternalDistance(cur.GetY())
        );
    }

    public static Tekla.Structures.Geometry3d.Vector ToInternalPoint(
        Tekla.Structures.Geometry3d.Point cur
    )
    {
        if (cur == null) { throw new ArgumentNullException(nameof(cur)); }

        // Unlike ToInternalDistance, a unit type not listed here yields null instead of the
        // unchanged value, so callers must handle a null result.
        switch (Tekla.Structures.Datatype.Distance.CurrentUnitType)
        {
            case Tekla.Structures.Datatype.Distance.UnitType.Millimeter:
                return new Tekla.Structures.Geometry3d.Vector(GeometryExtensions.DivideBy(cur, 1000));
            case Tekla.Structures.Datatype.Distance.UnitType.Centimeter:
                return new Tekla.Structures.Geometry3d.Vector(GeometryExtensions.DivideBy(cur, 100));
            case Tekla.Structures.Datatype.Distance.UnitType.Meter:
                return new Tekla.Structures.Geometry3d.Vector(cur);
            case Tekla.Structures.Datatype.Distance.UnitType.Inch:
                return new Tekla.Structures.Geometry3d.Vector(GeometryExtensions.MultiplyBy(cur, 0.0254));
            case Tekla.Structures.Datatype.Distance.UnitType.Foot:
                return new Tekla.Structures.Geometry3d.Vector(GeometryExtensions.MultiplyBy(cur, 0.3048));
        }

        return null;
    }

    public static double ToDisplayDistance(double cur)
    {
        // This is the inverse of ToInternalDistance: 2.5 meters gives 2500 when the unit is
        // millimeters, and 0.0254 gives 1 when it is inches.
        if (0.0 == cur) { return cur; }

        switch (Tekla.Structures.Datatype.Distance.CurrentUnitType)
        {
            case Tekla.Structures.Datatype.Distance.UnitType.Millimeter:
                return cur * 1000;
            case Tekla.Structures.Datatype.Distance.UnitType.Centimeter:
                return cur * 100;
            case Tekla.Structures.Datatype.Distance.UnitType.Meter:
                return cur;
            case Tekla.Structures.Datatype.Distance.UnitType.Inch:
                return (cur * (1 / 0.0254));
            case Tekla.Structures.Datatype.Distance.UnitType.Foot:
                return (cur * (1 / 0.3048));
        }

        return cur;
    }

    public static Vector3D ToDisplayCoordinate(Vector3D cur)
    {
        return new Vector3D(
            ToDisplayDistance(cur.X),
            ToDisplayDistance(cur.Y),
            ToDisplayDistance(cur.Z)
        );
    }

    public static object FormatPoint(Tekla.Structures.Geometry3d.Point param)
    {
        object toReturn = param.X.ToString(s_floatFormat, NumberFormat) +
                          "," +
                          param.Y.ToString(s_floatFormat, NumberFormat) +
                          "," +
                          param.Z.ToString(s_floatFormat, NumberFormat);

        return toReturn;
    }

    public static string FormatPoint2D(Point2D param)
    {
        var xValue = param.GetX();
        var yValue = param.GetY();
        var toReturn = xValue.ToString(s_floatFormat, NumberFormat) +
                       "," +
                       yValue.ToString(s_floatFormat, NumberFormat);
        return toReturn;
    }
}
