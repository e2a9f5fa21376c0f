/*
 * JSON model that holds coordinates as nested lists of double arrays, written under the
 * "coordinates" key. The constructor sets the inherited Type to a fixed resource string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal sealed class Polygon : PolymorphicBase
{
	private List<List<double[]>> points;

	[JsonProperty(PropertyName = "coordinates")]
	public List<List<double[]>> Coordinates
	{
		get
		{
			return points;
		}
		set
		{
			points = value;
		}
	}

	public Polygon(List<List<double[]>> coordinates)
	{
		Type = ResourceStrings.LookupString(-337306108);
		Coordinates = coordinates;
	}
}
