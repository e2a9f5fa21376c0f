/*
 * Groups two ScreenRect lists with a version and revision number.
 */
using System.Collections.Generic;

internal sealed class Batch
{
	public List<ScreenRect> Primary = new List<ScreenRect>();
	public List<ScreenRect> Secondary = new List<ScreenRect>();
	public int Version;
	public int Revision;
}
