/*
 * A named, typed view with a required extent (MinX to MaxX, MinY to MaxY) and optional scale,
 * centre and size, any of which may be null.
 */
using System;
using System.Web;

internal sealed class CadViewState
{
	public string Name;
	public string Type;
	public double MinX;
	public double MinY;
	public double MaxX;
	public double MaxY;
	public double? Scale;
	public double? CenterX;
	public double? CenterY;
	public double? Width;
	public double? Height;
}
