using System.Web;

internal sealed class Bounds3
{
	public double MinX;
	public double MinY;
	public double MaxX;
	public double MaxY;
	public bool IsEmpty;

	// the measure settings that ImportedMeasure.FillDimensions copies from its ConfigRecord
	public double Limit;
	public bool IsEnabled;
	public double Tolerance;
	public double Threshold;
}
