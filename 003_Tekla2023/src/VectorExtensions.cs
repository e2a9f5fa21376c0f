/// <summary>
/// Converts a SharpFont FTVector to a Point2D, taking X and Y as doubles.
/// </summary>
internal static class VectorExtensions
{
	public static Point2D ToVector(this SharpFont.FTVector ftVector)
	{
		return new Point2D(ftVector.X.ToDouble(), ftVector.Y.ToDouble());
	}
}
