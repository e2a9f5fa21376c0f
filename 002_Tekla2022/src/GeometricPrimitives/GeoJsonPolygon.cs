/*
 * Wraps nested coordinate lists as a typed polygon model. The type string is set from the string
 * pool on construction, and the coordinates are serialized under the "coordinates" JSON key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class GeoJsonPolygon : TypedModel
{
	public GeoJsonPolygon(List<List<List<double[]>>> coordinates)
	{
		this.Type = StringPool.GetString(744478053);
		this.Coordinates = coordinates;
	}

	[JsonProperty("coordinates")]
	public List<List<List<double[]>>> Coordinates
	{
		get
		{
			return this.coordinates;
		}
		set
		{
			this.coordinates = value;
		}
	}

	private List<List<List<double[]>>> coordinates;
}
