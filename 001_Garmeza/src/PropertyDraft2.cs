/*
 * Named property draft with string values and optional min, max, width and height.
 */
using System.Collections.Generic;
using System.Web;

internal sealed class PropertyDraft2
{
	public string Name;
	public System.Collections.Generic.List<string> Values;
	public double? MinValue;
	public double? MaxValue;
	public double? Width;
	public double? Height;
}
