using System.Collections.Generic;
using Newtonsoft.Json;
// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming
#pragma warning disable IDE1006 // Naming Styles

internal sealed class GeometryCoordinates : GeometryBase
{
    public GeometryCoordinates(List<List<double[]>> coordinates)
    {
        type = "Polygon";

        this.Coordinates = coordinates;
    }

    [JsonProperty("coordinates")]
    public List<List<double[]>> Coordinates { get; set; }
}
