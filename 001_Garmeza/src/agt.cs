using System.Web;

internal sealed class Bounds3
{
	public double MinX;
	public double MinY;
	public double MaxX;
	public double MaxY;
	public bool IsEmpty;
}
