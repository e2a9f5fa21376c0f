/*
 * Builds a LineString geometry whose Coordinates list Newtonsoft.Json serializes under
 * "coordinates"; the constructor stores the caller's list itself, not a copy.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class GeoCoordinates : TypedModel
{
    private List<double[]> geometry;

    public GeoCoordinates(List<double[]> geometry)
    {
        Type = "LineString";
        Coordinates = geometry;
    }

    [JsonProperty("coordinates")]
    public List<double[]> Coordinates
    {
        get => geometry;
        set => geometry = value;
    }
}
