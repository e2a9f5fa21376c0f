/*
 * Random angles, text width estimates and unit conversions between millimetres, inches, points and
 * meters. The conversions go through inches, at 25.4 mm and 72 points per inch, with matching
 * float and double overloads. The text helpers scale values read from an ITextBuffer.
 */
using System;

internal static class GeometryMath
{
    /// <summary>
    /// One static instance is shared by every call in the process.
    /// </summary>
    private static readonly Random _random = new Random();

    public static double RandomAngle()
    {
        return NextDoubleInRange(0, 2 * Math.PI);
    }

    public static double NextDoubleInRange(double minNumber, double maxNumber)
    {
        // NextDouble lies in [0, 1), so results fall in [minNumber, maxNumber); RandomAngle thus
        // yields [0, 2π).
        return _random.NextDouble() * (maxNumber - minNumber) + minNumber;
    }

    public static double DegreesToRadians(double angle)
    {
        return angle * Math.PI / 180.0;
    }

    public static double MeasureText(ITextBuffer font, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || font == null) return 0.0;

        var width = 0.0;
        // The width is the sum, over characters, of each glyph's value times scale; for example
        // two glyphs of 0.5 at scale 10 give 10.
        foreach (var character in text)
        {
            var index = font.GetGlyphIndex(character);
            width += font.GetValueAt(index) * scale;
        }

        return width;
    }

    public static double MeasureFirstGlyph(ITextBuffer font, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || font == null) return 0.0;

        // Returns the font height times scale; the text is only checked for being empty.
        return font.GetHeight() * scale;
    }

    public static float MmToPoints(float dim)
    {
        var num = dim;
        // Example: 25.4 mm is 1 inch, which is 72 points.
        var result = InchesToPoints(MmToInches(num));
        return result;
    }

    public static float MetersToPoints(float dim)
    {
        var num = dim;
        // Example: 1 m becomes 1000 mm, about 2834.6 points.
        var result = MmToPoints(num * 1000f);
        return result;
    }

    public static float MmToInches(float dim)
    {
        var num = dim;
        var result = num / 25.4f;
        return result;
    }

    public static float PointsToMm(float dim)
    {
        var num = dim;
        var result = InchesToMm(PointsToInches(num));
        return result;
    }

    public static float ScaledPointsToMm(float dim)
    {
        var num = dim;
        // Divides by 1000 first, so 72000 becomes 72 points, which is 25.4 mm.
        var result = PointsToMm(num / 1000f);
        return result;
    }

    public static float PointsToInches(float dim)
    {
        var num = dim;
        var result = num / 72f;
        return result;
    }

    public static float InchesToMm(float dim)
    {
        var num = dim;
        var result = num * 25.4f;
        return result;
    }

    public static float InchesToPoints(float dim)
    {
        var num = dim;
        var result = num * 72f;
        return result;
    }

    public static double MmToPoints(double dim)
    {
        var num = dim;
        var result = InchesToPoints(MmToInches(num));
        return result;
    }

    public static double MetersToPoints(double dim)
    {
        var num = dim;
        var result = MmToPoints(num * 1000.0);
        return result;
    }

    public static double MmToInches(double dim)
    {
        var num = dim;
        var result = num / 25.4;
        return result;
    }

    public static double PointsToMm(double dim)
    {
        var num = dim;
        var result = InchesToMm(PointsToInches(num));
        return result;
    }

    public static double ScaledPointsToMm(double dim)
    {
        var num = dim;
        var result = PointsToMm(num / 1000.0);
        return result;
    }

    public static double PointsToInches(double dim)
    {
        var num = dim;
        var result = num / 72.0;
        return result;
    }

    public static double InchesToMm(double dim)
    {
        var num = dim;
        var result = num * 25.4;
        return result;
    }

    public static double InchesToPoints(double dim)
    {
        var num = dim;
        var result = num * 72.0;
        return result;
    }

    public static Point2D PointsToMeters(Point2D point)
    {
        var value = point;
        // 2834.6457 is the number of points per meter (1000 / 25.4 × 72), so (2834.6457, 0) maps
        // to (1, 0).
        var result = value / 2834.6457;
        return result;
    }
}
