/*
 * Named grid cell with an area, a row and column with spans, and a width and height.
 */
using System.Web;

internal sealed class PartSection
{
	public string Name;
	public double Area;
	public int Row;
	public int Column;
	public int RowSpan;
	public int ColumnSpan;
	public double Width;
	public double Height;
}
