/*
 * Provides random angles and ranges, character-weight sums read from a binary reader, and
 * conversions between millimeters, meters, inches and points using 25.4 mm and 72 points per inch.
 * Each conversion has float and double versions that chain through inches.
 */
using System;

internal static class UnitMath
{
    /// <summary>
    /// One shared generator serves every random call in the class.
    /// </summary>
    private static readonly Random random = new Random();

    public static double NextAngle()
    {
        return NextInRange(0d, 2 * Math.PI);
    }

    public static double NextInRange(double min, double max)
    {
        // NextDouble lies in [0, 1), so the result lies in [min, max); with min 2 and max 5 a draw
        // of 0.5 gives 3.5.
        return random.NextDouble() * (max - min) + min;
    }

    public static double ToRadians(double degrees)
    {
        return degrees * Math.PI / 180d;
    }

    public static double SumWeightedChars(IBinaryReader reader, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || reader == null)
        {
            return 0d;
        }
        double sum = 0d;
        // Each character's weight is read at the index the reader maps it to and scaled, so
        // weights 0.5 and 0.25 at scale 10 sum to 7.5.
        foreach (char character in text)
        {
            uint index = reader.GetCharIndex(character);
            sum += reader.ReadDoubleAt(index) * scale;
        }
        return sum;
    }

    public static double WeightedLength(IBinaryReader reader, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || reader == null)
        {
            return 0d;
        }
        // The text only decides whether to read; one double is read with ReadDouble and scaled,
        // whatever the text's length.
        return reader.ReadDouble() * scale;
    }

    public static float MmToPoints(float value)
    {
        return InchesToPoints(MmToInches(value));
    }

    public static float MetersToPoints(float value)
    {
        return MmToPoints(value * 1000f);
    }

    public static float MmToInches(float value)
    {
        return value / 25.4f;
    }

    public static float PointsToMm(float value)
    {
        return InchesToMm(PointsToInches(value));
    }

    /// <summary>
    /// The input is divided by 1000 first, so 72000 becomes 72 points and then 25.4 mm.
    /// </summary>
    public static float ScaledPointsToMm(float value)
    {
        return PointsToMm(value / 1000f);
    }

    public static float PointsToInches(float value)
    {
        return value / 72f;
    }

    public static float InchesToMm(float value)
    {
        return value * 25.4f;
    }

    public static float InchesToPoints(float value)
    {
        return value * 72f;
    }

    public static double MmToPoints(double value)
    {
        return InchesToPoints(MmToInches(value));
    }

    public static double MetersToPoints(double value)
    {
        return MmToPoints(value * 1000d);
    }

    public static double MmToInches(double value)
    {
        return value / 25.4;
    }

    public static double PointsToMm(double value)
    {
        return InchesToMm(PointsToInches(value));
    }

    public static double ScaledPointsToMm(double value)
    {
        return PointsToMm(value / 1000d);
    }

    public static double PointsToInches(double value)
    {
        return value / 72d;
    }

    public static double InchesToMm(double value)
    {
        return value * 25.4;
    }

    public static double InchesToPoints(double value)
    {
        return value * 72d;
    }

    public static Vector2D ToMeters(Vector2D value)
    {
        // 2834.6457 is close to 72 / 0.0254, the points per meter under the same rules, so a value
        // of 2834.6457 maps to 1.
        return value / 2834.6457;
    }
}
