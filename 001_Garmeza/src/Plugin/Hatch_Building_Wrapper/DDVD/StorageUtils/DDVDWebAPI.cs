/*
 * Geometry types that Newtonsoft.Json serializes, each constructor setting the inherited Type text
 * to name the geometry kind beside its coordinates. Coordinates go under the "coordinates" JSON
 * key as nested lists of points, one double array per point. KeyValueItem is a plain pair of
 * strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

internal sealed class MultiPolygonGeometry : PolymorphicBase
{
    public MultiPolygonGeometry(List<List<double[]>> coordinates)
    {
        this.Coordinates = coordinates;
        Type = "MultiPolygon";
    }

    /// <summary>
    /// Each inner list is one point sequence, and each array holds one point's values.
    /// </summary>
    [JsonProperty("coordinates")]
    public List<List<double[]>> Coordinates { get; set; }
}

internal sealed class LineStringGeometry : PolymorphicBase
{
    public LineStringGeometry(List<double[]> coordinates)
    {
        this.Coordinates = coordinates;
        Type = "LineString";
    }

    [JsonProperty("coordinates")]
    public List<double[]> Coordinates { get; set; }
}

internal sealed class KeyValueItem
{
    public string Value { get; set; }
    public string Key { get; set; }
}
