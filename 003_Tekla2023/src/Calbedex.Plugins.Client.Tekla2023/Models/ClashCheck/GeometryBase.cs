using Newtonsoft.Json;
// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming
#pragma warning disable IDE1006 // Naming Styles

/// <summary>
/// A GeoJSON geometry: <see cref="type"/> names the shape ("Polygon", "Point", ...),
/// each subclass adds its "coordinates".
/// </summary>
internal abstract class GeometryBase
{
    [JsonProperty("type")]
    public string type;

    /// <summary>The obfuscated name of <see cref="type"/> (used by PolygonGeometry2).</summary>
    [JsonIgnore]
    public string thh
    {
        get => type;
        set => type = value;
    }
}
