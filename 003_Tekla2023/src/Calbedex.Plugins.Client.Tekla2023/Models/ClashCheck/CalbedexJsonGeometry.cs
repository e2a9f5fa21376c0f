/*
 * Holds a polygon as nested lists of coordinate arrays; Newtonsoft.Json serializes the list under
 * the key "coordinates".
 */
using System.Collections.Generic;
using Newtonsoft.Json;
// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming
#pragma warning disable IDE1006 // Naming Styles

internal sealed class GeometryCoordinates : PolymorphicBase
{
    public GeometryCoordinates(List<List<double[]>> coordinates)
    {
        // The tag is fixed, so every instance reports "Polygon" whatever coordinates it receives.
        Type = "Polygon";

        this.Coordinates = coordinates;
    }

    [JsonProperty("coordinates")]
    public List<List<double[]>> Coordinates { get; set; }
}
