/*
 * A typed model for polygon geometry. The constructor sets a fixed Type and stores the given
 * nested coordinate lists by reference, and Json.NET serializes them under the "coordinates" key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class PolygonGeometry2 : TypedModel {
private List<List<double[]>> coordinates;
        public PolygonGeometry2(System.Collections.Generic.List<System.Collections.Generic.List<double[]>> coords)
        {
            Type = StringPool.GetString(744473369);
            Coordinates = coords;
        }
[JsonProperty("coordinates")]
public List<List<double[]>> Coordinates {
get {
return coordinates;
}
set {
coordinates = value;
}
}
}
