/*
 * Static helpers convert between feet and meters for numbers, vectors, 2D points and boxes, and
 * format or parse those values as text with the fixed "en" number format, so output does not
 * follow the machine's culture. The class also converts byte counts using powers of 1024 and
 * provides a generic Clamp. ParseVector and the metric formatters work as a pair: ParseVector
 * reads three space-separated metric numbers and returns feet, so text it reads should hold
 * exactly those parts, split by single spaces.
 */
using System;
using System.Globalization;

internal static class UnitConversion
{
    /// <summary>
    /// Built with user overrides turned off, so decimal and group separators stay fixed whatever
    /// the local settings are.
    /// </summary>
    public static NumberFormatInfo NumberFormat = new CultureInfo("en", false).NumberFormat;

    public static readonly double Kilobyte = 1024.0;

    public static readonly double Megabyte = Math.Pow(1024.0, 2.0);

    public static readonly double Gigabyte = Math.Pow(1024.0, 3.0);

    public static double FeetToMeters(double feet)
    {
        return 0.3048 * feet;
    }

    public static double MetersToFeet(double meter)
    {
        return meter / 0.3048;
    }

    public static Vector32 FeetToMetersVector(Vector32 feetCoordinate)
    {
        return feetCoordinate * 0.3048;
    }

    public static Vector32 MetersToFeetVector(Vector32 meterCoordinate)
    {
        // The factor is 1 / 0.3048, so this undoes FeetToMetersVector.
        return meterCoordinate * 3.280839895013123;
    }

    public static string FormatPoint2D(Point2D vec)
    {
        return vec.X.ToString("N", NumberFormat) + " " + vec.Y.ToString("N", NumberFormat);
    }

    public static string FormatVector(Vector32 coordinate)
    {
        return coordinate.X.ToString("N", NumberFormat) + " " + coordinate.Y.ToString("N", NumberFormat) + " " + coordinate.Z.ToString("N", NumberFormat);
    }

    public static Vector32 ParseVector(string pt)
    {
        string[] array = pt.Split(' ');
        // Throws if the text has fewer than three space-separated parts or a part is not a number
        // in the "en" format; any parts after the third are ignored.
        return new Vector32(MetersToFeet(double.Parse(array[0], NumberFormat)), MetersToFeet(double.Parse(array[1], NumberFormat)), MetersToFeet(double.Parse(array[2], NumberFormat)));
    }

    public static string FormatVectorInFeet(Vector32 coordinate)
    {
        // The incoming coordinate is taken as feet and written out in meters with four decimals,
        // for example 10 ft gives "3.0480".
        coordinate = FeetToMetersVector(coordinate);
        return coordinate.X.ToString("N4", NumberFormat) + " " + coordinate.Y.ToString("N4", NumberFormat) + " " + coordinate.Z.ToString("N4", NumberFormat);
    }

    public static string FormatDistance(double value)
    {
        return FeetToMeters(value).ToString(NumberFormat);
    }

    public static BoundingBox3 ConvertPairToMeters(BoundingBox3 box)
    {
        BoundingBox3 result = new BoundingBox3();
        result.Min = FeetToMetersPoint2D(box.Min);
        result.Max = FeetToMetersPoint2D(box.Max);
        return result;
    }

    public static Point2D FeetToMetersPoint2D(Point2D point)
    {
        return point * 0.3048;
    }

    public static Vector32 ScaleVector(Vector32 vector, double scale)
    {
        return new Vector32(vector.X * scale, vector.Y * scale, vector.Z * scale);
    }

    /// <summary>
    /// Values below min give min, values above max give max, and everything else, including the
    /// bounds themselves, comes back unchanged; for example 5.Clamp(0, 3) returns 3 and -1.Clamp(0,
    /// 3) returns 0.
    /// </summary>
    public static T Clamp<T>(this T input, T min, T max) where T : IComparable<T>
    {
        if (input.CompareTo(min) < 0)
        {
            return min;
        }
        if (input.CompareTo(max) <= 0)
        {
            return input;
        }
        return max;
    }

    /// <summary>
    /// Returns 0 instead of infinity or NaN when the denominator is exactly zero.
    /// </summary>
    public static double SafeDivide(double numerator, double denominator)
    {
        if (denominator == 0.0)
        {
            return 0.0;
        }
        return numerator / denominator;
    }

    public static double BytesToKilobytes(long bytes)
    {
        // The byte count is divided by 1024, so 2048 bytes gives 2.0; the megabyte and gigabyte
        // versions divide by 1024^2 and 1024^3.
        return SafeDivide(bytes, Kilobyte);
    }

    public static double BytesToMegabytes(long bytes)
    {
        return SafeDivide(bytes, Megabyte);
    }

    public static double BytesToGigabytes(long bytes)
    {
        return SafeDivide(bytes, Gigabyte);
    }

    public static double KilobytesToBytes(double kBytes)
    {
        return kBytes * Kilobyte;
    }

    public static double MegabytesToBytes(double mBytes)
    {
        return mBytes * Megabyte;
    }

    public static double GigabytesToBytes(double gBytes)
    {
        return gBytes * Gigabyte;
    }
}
