/*
 * Clamps a double into [min, max]; if min exceeds max, min is returned.
 */
using System;

internal static class NumericHelpers
{
    public static double Clamp(double value, double min, double max)
    {
        return Math.Max(min, Math.Min(max, value));
    }
}
