using System.Web;

internal sealed class Bounds3
{
	public double MinX;
	public double MinY;
	public double MaxX;
	public double MaxY;
	public bool IsEmpty;

	// the drawing's placement that ImportedMeasure.FillDimensions copies from its ConfigRecord: offset (Threshold, Tolerance),
	// scale (Limit), angle, and whether it swaps the axes (PointProjector reads them)
	public double Limit;
	public bool IsEnabled;
	public double Tolerance;
	public double Threshold;
	public double Angle;
}
