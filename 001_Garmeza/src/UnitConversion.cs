/*
 * Converts between feet and meters for scalars, 2D and 3D points and bounds. Numbers are formatted
 * and parsed with a fixed en-US format, so text uses a dot as the decimal separator on every
 * machine. Parsing reads meters and returns feet, while FormatFeet and FormatLength take feet and
 * write meters. The file also provides clamping, division that returns zero for a zero divisor,
 * and byte-size conversions with binary factors.
 */
using System;

// unit conversion and number formatting helpers

static class UnitConversion
{
    // fixed for IFC and TSD
    public static System.Globalization.NumberFormatInfo NumberFormat =
        new System.Globalization.CultureInfo("en-US", false).NumberFormat;

    // byte size factors
    static public readonly double KiloFactor = 1024;
    /// <summary>
    /// The factors are powers of 1024: 1,048,576 and 1,073,741,824.
    /// </summary>
    static public readonly double MegaFactor = System.Math.Pow(1024, 2);
    static public readonly double GigaFactor = System.Math.Pow(1024, 3);

    ///////////////////////
    //
    // unit conversion
    //

    // feet to meters
    static public double ToMeters(double d)
    {
        return 0.3048 * d;
    }

    // meters to feet
    static public double ToFeet(double d)
    {
        return d / 0.3048;
    }

    // feet to meters
    static public Vector3D ToMeters(Vector3D p)
    {
        return p * 0.3048;
    }

    // meters to feet
    static public Vector3D ToFeet(Vector3D p)
    {
        // This factor is 1/0.3048, the same scale that ToFeet(double) uses.
        return p * 3.280839895013123;
    }


    ///////////////////////
    //
    // text conversion
    //

    // point to text
    static public string FormatPoint(Vector2D p)
    {
        return p.X.ToString("0.000", NumberFormat) + " " + p.Y.ToString("0.000", NumberFormat);
    }

    // vector to text
    static public string FormatPoint3(Vector3D p)
    {
        return p.X.ToString("0.000", NumberFormat) + " " + p.Y.ToString("0.000", NumberFormat) + " " + p.Z.ToString("0.000", NumberFormat);
    }

    // text to vector
    static public Vector3D ParseVector(String p)
    {
        // The input needs three space-separated numbers in meters. Extra spaces create empty
        // parts, and Double.Parse rejects them.
        String[] v = p.Split(' ');
        return new Vector3D(ToFeet(double.Parse(v[0], NumberFormat)), ToFeet(double.Parse(v[1], NumberFormat)), ToFeet(double.Parse(v[2], NumberFormat)));
    }

    // vector to text in meters
    static public string FormatFeet(Vector3D p)
    {
        // The input is in feet and the output is meters with four decimals.
        p = ToMeters(p);
        return p.X.ToString("0.0000", NumberFormat) + " " + p.Y.ToString("0.0000", NumberFormat) + " " + p.Z.ToString("0.0000", NumberFormat);
    }

    // length to text in meters
    static public string FormatLength(double d2)
    {
        // Uses the default numeric format, so the number of decimals is not fixed.
        return ToMeters(d2).ToString(NumberFormat);
    }


    // transformations

    // bounds
    static public BoundingBox2 ToMeters(BoundingBox2 b)
    {
        BoundingBox2 v = new BoundingBox2();
        v.Min = ToMeters(b.Min);
        v.Max = ToMeters(b.Max);

        return v;
    }

    // point
    static public Vector2D ToMeters(Vector2D p)
    {
        return p * 0.3048;
    }

    // scaled vector
    static public Vector3D Scale3(Vector3D v, double f)
    {
        return new Vector3D(v.X * f, v.Y * f, v.Z * f);
    }

    // clamp
    static public T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
    {
        // When min exceeds max, a value below min returns min before max is checked.
        if (val.CompareTo(min) < 0) return min;
        if (val.CompareTo(max) > 0) return max;
        return val;
    }

    static public double SafeDivide(double a, double b)
    {
        // A zero divisor returns 0 instead of infinity or NaN.
        if (b == 0)
        {
            return 0;
        }

        return a / b;
    }

    ///////////////
    //
    // byte sizes
    //
    static public double BytesToKiloBytes(long x)
    {
        return SafeDivide(x, UnitConversion.KiloFactor);
    }

    static public double BytesToMegaBytes(long x)
    {
        // Example: 1,572,864 bytes / 1,048,576 = 1.5 megabytes.
        return SafeDivide(x, UnitConversion.MegaFactor);
    }

    static public double BytesToGigaBytes(long x)
    {
        return SafeDivide(x, UnitConversion.GigaFactor);
    }


    static public double KiloBytesToBytes(double x)
    {
        return x * UnitConversion.KiloFactor;
    }

    static public double MegaBytesToBytes(double x)
    {
        // Example: 1.5 megabytes × 1,048,576 = 1,572,864 bytes.
        return x * UnitConversion.MegaFactor;
    }

    static public double GigaBytesToBytes(double x)
    {
        return x * UnitConversion.GigaFactor;
    }
}
