/*
 * Polygon geometry for JSON output. The constructor fixes the inherited Type to "Polygon" and
 * stores the nested position lists under "coordinates".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class PolygonGeometry : PolymorphicBase
{
    public PolygonGeometry(List<List<List<double[]>>> coordinates)
    {
        Type = "Polygon";
        this.Coordinates = coordinates;
    }

    [JsonProperty("coordinates")]
    public List<List<List<double[]>>> Coordinates { get; set; }
}
