/*
 * Geometry object whose Type is set from a resource string in the constructor. Its list of
 * coordinate arrays is serialized by Newtonsoft.Json under the name "coordinates".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class LineStringGeometry2 : PolymorphicBase
{
    /// <summary>
    /// Each array is one position. The list is stored by reference as passed in.
    /// </summary>
    private List<double[]> coordinates;

    public LineStringGeometry2 (List<double[]> coordinates)
    {
        Type = ResourceStrings.LookupString(-337306085);
        Coordinates = coordinates;
    }

    [JsonProperty("coordinates")]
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
