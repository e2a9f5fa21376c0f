internal sealed partial class Contour
{
	/// <summary>How the area of a contour is filled: read and written as the number of its "kind" attribute (0 is left out).</summary>
	public enum ContourKind
	{
		Linear = 0,
		Radial = 1,
		Flat = 2,
	}

	/// <summary>The pen that draws the edges of a contour; set by the caller that draws it.</summary>
	public sealed class PenStyle
	{
	}

	/// <summary>The brush that fills the triangles of a contour; set by the caller that draws it.</summary>
	public sealed class BrushStyle
	{
	}
}
