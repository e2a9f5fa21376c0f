/*
 * Holds a polygon's coordinate rings for JSON output; the constructor sets the inherited Type from
 * the string table, and the list is serialized under the name "coordinates".
 */
using System.Collections.Generic;
internal sealed class PolygonGeometry2 : PolymorphicBase
{
    private List<double[]> coordinates;
    public PolygonGeometry2(List<double[]> coordinates)
    {
        Type = StringTable.GetString(-260635497);
        Coordinates = coordinates;
    }
    [Newtonsoft.Json.JsonPropertyAttribute("coordinates")]
    public List<double[]> Coordinates
    {
        get
        {
            return coordinates;
        }
        set
        {
            coordinates = value;
        }
    }
}
