/*
 * Static helpers converting between feet and meters for scalars, vectors, 2D points and bounding
 * boxes, formatting and parsing space-separated coordinates in invariant culture, and converting
 * byte counts in 1024-based units. ParsePoint3d reads meters and returns feet, FormatPointAsMeters
 * and FormatLength take feet and print meters, and FormatPoint2d and FormatPoint3d print values
 * unconverted.
 */
using System;
using System.Globalization;

/// <summary>
/// Converts lengths, coordinates and byte sizes.
/// Also stringify and parse coordinates.
/// </summary>
internal static class UnitConversion
{
    public static NumberFormatInfo InvariantFormat = CultureInfo.InvariantCulture.NumberFormat;

    public static readonly double BytesPerKilobyte = 1024;
    public static readonly double BytesPerMegabyte = Math.Pow(1024, 2);
    public static readonly double BytesPerGigabyte = Math.Pow(1024, 3);

    /// <summary>
    ///Converts from feet to meters
    ///https://unitslab.com/node/130
    /// </summary>
    /// <param name="feet"></param>
    /// <returns></returns>
    public static double FeetToMeters(double feet)
    {
        const double meterInFeet = 0.3048;
        return meterInFeet * feet;
    }

    /// <summary>
    ///Converts from meters to feet
    ///https://unitslab.com/node/130
    /// </summary>
    /// <param name="meter"></param>
    /// <returns></returns>
    public static double MetersToFeet(double meter)
    {
        return meter / 0.3048;
    }

    /// <summary>
    ///Converts from feet to meters
    ///https://unitslab.com/node/130
    /// </summary>
    /// <param name="feet"></param>
    /// <returns></returns>
    public static Vector3D FeetToMeters(Vector3D feet)
    {
        return feet * 0.3048;
    }

    /// <summary>
    ///Converts from meters to feet
    ///https://unitslab.com/node/130
    /// </summary>
    /// <param name="meter"></param>
    /// <returns></returns>
    public static Vector3D MetersToFeet(Vector3D meter)
    {
        // 3.280839895013123 is 1 / 0.3048, so this matches MetersToFeet(double) up to rounding.
        return meter * 3.280839895013123;
    }

    public static string FormatPoint2d(Point2D coordinate)
    {
        // Three decimals in invariant culture keep a dot separator; (1.5, -2) prints "1.500
        // -2.000".
        return coordinate.X.ToString(@"0.000", InvariantFormat) + @" " +
               coordinate.Y.ToString(@"0.000", InvariantFormat);
    }

    public static string FormatPoint3d(Vector3D coordinate)
    {
        return coordinate.X.ToString(@"0.000", InvariantFormat) + @" " +
               coordinate.Y.ToString(@"0.000", InvariantFormat) + @" " +
               coordinate.Z.ToString(@"0.000", InvariantFormat);
    }

    public static Vector3D ParsePoint3d(string input)
    {
        // Needs at least three single-space-separated numbers in meters: fewer parts throw
        // IndexOutOfRangeException, empty or non-numeric parts throw FormatException, extra parts
        // are ignored. Example: "3.048 0 0" becomes (10, 0, 0) in feet.
        string[] coordinates = input.Split(' ');
        return new Vector3D(
            MetersToFeet(double.Parse(coordinates[0], InvariantFormat)),
            MetersToFeet(double.Parse(coordinates[1], InvariantFormat)),
            MetersToFeet(double.Parse(coordinates[2], InvariantFormat)));
    }

    public static string FormatPointAsMeters(Vector3D coordinate)
    {
        coordinate = FeetToMeters(coordinate);
        // The "0.#" pattern keeps at most one decimal, so X = 10 ft prints "3" rather than 3.048,
        // and the output does not round-trip exactly through ParsePoint3d.
        return coordinate.X.ToString(@"0.#", InvariantFormat) + @" " +
               coordinate.Y.ToString(@"0.#", InvariantFormat) + @" " +
               coordinate.Z.ToString(@"0.#", InvariantFormat);
    }

    public static string FormatLength(double value)
    {
        // Uses the general numeric format, not a fixed number of decimals.
        return FeetToMeters(value).ToString(InvariantFormat);
    }

    public static BoundingBox FeetToMeters(BoundingBox points)
    {
        var result = new BoundingBox();
        result.Min = FeetToMeters(points.Min);
        result.Max = FeetToMeters(points.Max);
        return result;
    }

    public static Point2D FeetToMeters(Point2D item)
    {
        return item * 0.3048;
    }

    public static Vector3D ScalePoint(Vector3D point, double factor)
    {
        return new Vector3D(point.X * factor, point.Y * factor, point.Z * factor);
    }

    public static T Clamp<T>(this T value, T min, T max)
        where T : System.IComparable<T>
    {
        // If min exceeds max, min wins for low values: 5.Clamp(10, 0) returns 10.
        if (value.CompareTo(min) < 0)
            return min;
        if (value.CompareTo(max) > 0)
            return max;
        return value;
    }

    public static double SafeDivide(double first, double second)
    {
        // Returns 0 rather than infinity or NaN on a zero divisor.
        if (second != 0)
            return first / second;
        return 0.0;
    }

    public static double BytesToKilobytes(long value)
    {
        // Example: 1536 bytes gives 1.5; the divisor is never zero here.
        return SafeDivide(value, BytesPerKilobyte);
    }

    public static double BytesToMegabytes(long value)
    {
        return SafeDivide(value, BytesPerMegabyte);
    }

    public static double BytesToGigabytes(long value)
    {
        return SafeDivide(value, BytesPerGigabyte);
    }

    public static double KilobytesToBytes(double value)
    {
        return value * BytesPerKilobyte;
    }
    public static double MegabytesToBytes(double value)
    {
        return value * BytesPerMegabyte;
    }
    public static double GigabytesToBytes(double value)
    {
        return value * BytesPerGigabyte;
    }
}
