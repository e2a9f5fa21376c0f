/*
 * Supplies random angles, text measurement from per-character values read through a reader, and
 * conversions between millimetres, metres, inches and points in float and double forms. Each unit
 * conversion goes through inches, using 25.4 millimetres and 72 points per inch.
 */
using System;

static class UnitConverter2
{
    /// <summary>
    /// One generator is shared by every random call, so successive calls draw from a single
    /// sequence.
    /// </summary>
    private static readonly Random rand = new Random();

    public static double RandomRadians() => RandomBetween(0, 2 * Math.PI);

    /// <summary>
    /// NextDouble lies in [0, 1), so the result lies in [minValue, maxValue); for 0 and 2π this
    /// gives an angle in radians.
    /// </summary>
    public static double RandomBetween(double minValue, double maxValue) =>
        (rand.NextDouble() * (maxValue - minValue)) + minValue;

    public static double ToRadians(double degValue) => (degValue * Math.PI) / 180.0;

    /// <summary>
    /// Looks up each character's index through the reader, then sums the values at those indexes
    /// times scale; a null reader or empty text gives 0.
    /// </summary>
    public static double MeasureString(IStreamReader reader, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || reader == null)
            return 0;

        double resultValue = 0;
        foreach (var symbol in text)
        {
            var index = reader.GetCharIndex(symbol);
            resultValue += reader.GetValueAt(index) * scale;
        }
        return resultValue;
    }

    /// <summary>
    /// Unlike MeasureString, ignores the characters and returns the reader's whole length times
    /// scale, so any non-empty text gives the same width.
    /// </summary>
    public static double MeasureTextWidth(IStreamReader reader, double scale, string text)
    {
        if (string.IsNullOrEmpty(text) || reader == null)
            return 0;

        return reader.GetLength() * scale;
    }

    public static float MillimetresToPoints(float value) => InchesToPoints(MillimetresToInches(value));

    public static float MetresToPoints(float value) => MillimetresToPoints(value * 1000.0f);

    public static float MillimetresToInches(float value) => value / 25.4f;

    public static float PointsToMillimetres(float value) => InchesToMillimetres(PointsToInches(value));

    /// <summary>
    /// Example: 72000 becomes 72 points, then 1 inch, then 25.4 millimetres.
    /// </summary>
    public static float ThousandthPointsToMillimetres(float value) => PointsToMillimetres(value / 1000.0f);

    public static float PointsToInches(float value) => value / 72.0f;

    public static float InchesToMillimetres(float value) => value * 25.4f;

    public static float InchesToPoints(float value) => value * 72.0f;

    public static double MillimetresToPoints(double value) => InchesToPoints(MillimetresToInches(value));

    public static double MetresToPoints(double value) => MillimetresToPoints(value * 1000.0);

    public static double MillimetresToInches(double value) => value / 25.4;

    public static double PointsToMillimetres(double value) => InchesToMillimetres(PointsToInches(value));

    public static double ThousandthPointsToMillimetres(double value) => PointsToMillimetres(value / 1000.0);

    public static double PointsToInches(double value) => value / 72.0;

    public static double InchesToMillimetres(double value) => value * 25.4;

    public static double InchesToPoints(double value) => value * 72.0;

    public static Point2D ScaledUnitsToPoints(Point2D value) => value / 2834.6457;
}
