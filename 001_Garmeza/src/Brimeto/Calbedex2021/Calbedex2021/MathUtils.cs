using System;

/// <summary>
/// The tolerance that Vector2D2 compares its coordinates with.
/// </summary>
internal static class MathUtils
{
	public const double Epsilon = 1e-9;

	public static bool IsZero(double value)
	{
		return Math.Abs(value) < Epsilon;
	}
}
