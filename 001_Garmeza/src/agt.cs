using System.Web;

internal sealed class Bounds3
{
	public double MinX;
	public double MinY;
	public double MaxX;
	public double MaxY;
	public bool IsEmpty;

	// the drawing's placement that ImportedMeasure.FillDimensions copies from its ConfigRecord: offset (Threshold, Tolerance),
	// scale (Limit), angle, and whether it applies (PointProjector.cs, out of the build, reads them as jlb/jlc/jld/jle/jlf)
	public double Limit;
	public bool IsEnabled;
	public double Tolerance;
	public double Threshold;
	public double Angle;
}
