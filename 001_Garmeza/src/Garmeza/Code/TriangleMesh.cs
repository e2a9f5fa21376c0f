/*
 * Holds a triangle mesh as a flat point list and an index list with three indices per triangle. It
 * computes the volume enclosed by the mesh. CreateMesh flattens the input point lists and takes
 * its indices from IndexResolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TriangleMesh
{
    public List<int> TriangleIndices = new List<int>();

    public List<Vector3D> Points = new List<Vector3D>();

    public static TriangleMesh CreateMesh(List<List<Vector3D>> meshes, ComparisonOp op, MeshSettings settings)
    {
        return TriangleMesh.BuildMesh(meshes, op, settings);
    }

    private static TriangleMesh BuildMesh(List<List<Vector3D>> meshes, ComparisonOp op, MeshSettings settings)
    {
        List<int> indices = IndexResolver.ResolveIndices(meshes, op, settings).ToList<int>();
        // Points are the input lists concatenated in order, so the first list's points come first.
        var points = meshes.SelectMany(x => x).ToList<Vector3D>();
        var result = new TriangleMesh();
        result.TriangleIndices = indices;
        result.Points = points;
        return result;
    }

    public double ComputeVolume()
    {
        if (this.TriangleIndices == null ||
            this.TriangleIndices.Count == 0 ||
            this.Points == null ||
            this.Points.Count == 0)
        {
            throw new Exception("IsValid_Error");
        }
        // Indices are read in groups of three, so a count that is not a multiple of 3 cannot form
        // triangles.
        if (this.TriangleIndices.Count % 3 != 0)
        {
            throw new Exception("Mesh_NotTriangular");
        }
        List<double> volumes = new List<double>();
        for (int i = 0; i < this.TriangleIndices.Count; i += 3)
        {
            volumes.Add(this.TetrahedronVolume(this.Points[this.TriangleIndices[i]], this.Points[this.TriangleIndices[i + 1]], this.Points[this.TriangleIndices[i + 2]]));
        }
        // Sums the signed tetrahedron volumes over all triangles. For a closed surface with
        // consistent winding, the sum is the enclosed volume, and Math.Abs makes either winding
        // direction positive.
        return Math.Abs(volumes.Sum());
    }

    /// <summary>
    /// Returns the signed volume of the tetrahedron formed by Points[0] and the triangle. All
    /// triangles share this apex, so the volumes cancel and add up correctly.
    /// </summary>
    private double TetrahedronVolume(Vector3D a, Vector3D b, Vector3D c)
    {
        Vector3D point = this.Points[0];

        a -= point;
        b -= point;
        c -= point;

        // Volume
        double V321 = c.X * b.Y * a.Z;
        double V231 = b.X * c.Y * a.Z;
        double V312 = c.X * a.Y * b.Z;
        double V132 = a.X * c.Y * b.Z;
        double V213 = b.X * a.Y * c.Z;
        double V123 = a.X * b.Y * c.Z;

        // One sixth of the 3x3 determinant of rows a, b and c, expanded term by term. For
        // a=(1,0,0), b=(0,1,0), c=(0,0,1) relative to the apex, only V123=1 is non-zero, which
        // gives 1/6.
        return (1.0 / 6.0) * (-V321 + V231 + V312 - V132 - V213 + V123);
    }
}
