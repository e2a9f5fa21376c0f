/*
 * Converts lengths, points and vectors between metres and the model's current distance unit, which
 * is read from Distance.CurrentUnitType on each call. It also formats points as text with a fixed
 * number format. ToMetric methods divide or scale into metres and ToInternal methods do the
 * reverse, so a round trip returns the input up to rounding.
 */
using System;
using System.Globalization;
using Tekla.Structures.Datatype;
using Tekla.Structures.Geometry3d;
public static class UnitConverter
{
    /// <summary>
    /// Built once with user overrides off, so formatted numbers do not follow the current thread
    /// culture or user settings.
    /// </summary>
    public static readonly NumberFormatInfo InvariantNumberFormat = new CultureInfo(StringPool.GetString(744360401), false).NumberFormat;
    private static readonly string NumberFormatString = StringPool.GetString(744388285);
    public static Vector ToMetricVector(Vector vector)
    {
        // A null vector throws InvalidCastException here, while a null point passed straight to
        // ToMetricVectorFromPoint throws ArgumentNullException.
        if (vector == null)
        {
            throw new InvalidCastException(StringPool.GetString(744365887));
        }
        return ToMetricVectorFromPoint(vector);
    }
    public static Vector32 ToMetricPoint3D(Vector32 point)
    {
        return new Vector32(ToMetricLength(point.X), ToMetricLength(point.Y), ToMetricLength(point.Z));
    }
    public static double ToMetricLength(double value)
    {
        // Zero is the same in every unit, so it returns before the unit lookup.
        if (value == 0.0)
        {
            return value;
        }
        // Unit types not listed fall to default and pass through unchanged. Example: 2500 in
        // millimetres gives 2.5, and 10 in inches gives 0.254.
        switch (Distance.CurrentUnitType)
        {
            default:
                return value;
            case Distance.UnitType.Millimeter:
                return value / 1000.0;
            case Distance.UnitType.Centimeter:
                return value / 100.0;
            case Distance.UnitType.Meter:
                return value;
            case Distance.UnitType.Inch:
                return value * 0.025399999999999999;
            case Distance.UnitType.Foot:
                return value * 0.30480000000000002;
        }
    }
    public static LineSegment2D ToMetricSegment(LineSegment2D segment)
    {
        // Each endpoint is converted separately through ToMetricPoint2D, and a new segment is
        // built from the results.
        Vector2D2 start = ToMetricPoint2D(segment.mqb());
        Vector2D2 end = ToMetricPoint2D(segment.mqd());
        return new LineSegment2D(start, end);
    }
    public static Vector2D2 ToMetricPoint2D(Vector2D2 point)
    {
        return new Vector2D2(ToMetricLength(point.GetX()), ToMetricLength(point.GetY()));
    }
    public static Vector ToMetricVectorFromPoint(Point point)
    {
        if (point == null)
        {
            throw new ArgumentNullException(StringPool.GetString(744365917), StringPool.GetString(744365904));
        }
        // Unlike ToMetricLength, an unlisted unit type returns null here instead of the unchanged
        // value, so callers receive null.
        switch (Distance.CurrentUnitType)
        {
            default:
                return null;
            case Distance.UnitType.Millimeter:
                return new Vector(GeometryExtensions.DividedBy(point, 1000.0));
            case Distance.UnitType.Centimeter:
                return new Vector(GeometryExtensions.DividedBy(point, 100.0));
            case Distance.UnitType.Meter:
                return new Vector(point);
            case Distance.UnitType.Inch:
                return new Vector(GeometryExtensions.ScaledBy(point, 0.0254));
            case Distance.UnitType.Foot:
                return new Vector(GeometryExtensions.ScaledBy(point, 0.3048));
        }
    }
    public static double ToInternalLength(double value)
    {
        if (value == 0.0)
        {
            return value;
        }
        // Inverse of ToMetricLength: metres go in and the current unit comes out. For example, 1
        // in inches gives about 39.37, and 0.3048 in feet gives 1.
        switch (Distance.CurrentUnitType)
        {
            default:
                return value;
            case Distance.UnitType.Millimeter:
                return value * 1000.0;
            case Distance.UnitType.Centimeter:
                return value * 100.0;
            case Distance.UnitType.Meter:
                return value;
            case Distance.UnitType.Inch:
                return value * 39.370078740157481;
            case Distance.UnitType.Foot:
                return value * 3.2808398950131235;
        }
    }
    public static Vector32 ToInternalPoint3D(Vector32 point)
    {
        return new Vector32(ToInternalLength(point.X), ToInternalLength(point.Y), ToInternalLength(point.Z));
    }
    /// <summary>
    /// Returns the text typed as object. Each coordinate uses NumberFormatString with
    /// InvariantNumberFormat, joined by the same pooled separator as FormatPoint2D.
    /// </summary>
    public static object FormatPoint(Point point)
    {
        string separator = StringPool.GetString(744417011);
        return string.Concat(
            point.X.ToString(NumberFormatString, InvariantNumberFormat),
            separator,
            point.Y.ToString(NumberFormatString, InvariantNumberFormat),
            separator,
            point.Z.ToString(NumberFormatString, InvariantNumberFormat));
    }
    public static string FormatPoint2D(Vector2D2 point)
    {
        // Same number format and separator as FormatPoint, with only X and Y.
        string text = point.GetX().ToString(NumberFormatString, InvariantNumberFormat);
        string text2 = StringPool.GetString(744417011);
        return text + text2 + point.GetY().ToString(NumberFormatString, InvariantNumberFormat);
    }
}
