/// <summary>
/// Turns a SharpFont FTVector into a Vector2D, each coordinate converted to double.
/// </summary>
internal static class FTVectorExtensions
{
	public static Vector2D ToVectorD(this SharpFont.FTVector vector)
	{
		return new Vector2D(vector.X.ToDouble(), vector.Y.ToDouble());
	}
}
