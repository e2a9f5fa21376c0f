/*
 * Entry with an id, a name, a type, a list of part sections and details.
 */
using System;
using System.Collections.Generic;
using System.Web;

internal sealed class ModelEntry
{
	public string Id;
	public string Name;
	public string Type;
	public System.Collections.Generic.List<PartSection> Sections;
	public bry Details;
}
