/*
 * Holds a list of coordinate arrays for JSON output; the constructor sets Type to "Point", and
 * Coordinates serializes under the "coordinates" key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

internal sealed class PolygonGeometry : PolymorphicBase
{
    private List<double[]> coordinates_;

    public PolygonGeometry(List<double[]> coordinates)
    {
        Type = "Point";
        this.Coordinates = coordinates;
    }

    [JsonProperty("coordinates")]
    public List<double[]> Coordinates
    {
        get => coordinates_;
        set => coordinates_ = value;
    }
}
