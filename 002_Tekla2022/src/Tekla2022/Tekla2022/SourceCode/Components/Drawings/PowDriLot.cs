/*
 * Passes the nested point lists, comparison kind and constraints to GeometryLayout.Triangulate and
 * returns its index array as is.
 */
using System.Collections.Generic;

internal sealed class MeshBuilder  
{


    public static int[] BuildIndices(List<List<Vector32>> points, ComparisonKind kind, Constraints constraints)
    {
        return GeometryLayout.Triangulate(points, kind, constraints);
    }


}
