/*
 * Rectangle given by its left, top, right and bottom edges as doubles.
 */
using System.Web;

internal sealed class ScreenRect
{
	public double Left;
	public double Top;
	public double Right;
	public double Bottom;
}
