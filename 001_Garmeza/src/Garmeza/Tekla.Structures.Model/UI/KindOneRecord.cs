using Newtonsoft.Json;

/// <summary>
/// A GeoJSON point: one position [x, y] or [x, y, z] (the one geometry of PolymorphicBase.Parse whose coordinates are a single position).
/// </summary>
internal sealed class KindOneRecord : PolymorphicBase
{
    private double[] position;

    [JsonProperty(PropertyName = "coordinates")]
    public double[] Coordinates
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    public KindOneRecord(double[] coordinates)
    {
        Type = "Point";
        Coordinates = coordinates;
    }
}
