/*
 * Builds and stores a 2D mesh made of three parts: a flat list of vertex ids read in triples as
 * triangles, the points those ids index, and closed vertex loops kept in Cycles. Build takes point
 * groups and gets triangle ids from VertexIndexer. It then drops triangles that repeat a vertex or
 * are slivers, and drops and renumbers points no kept triangle uses. Finally it either traces
 * outline loops from the kept triangles or, when no point was dropped or no triangle remains,
 * makes one loop per input group. Merge offsets a second mesh's ids by the first's point count;
 * meshes round-trip through XML and a zipped binary form, neither of which carries Cycles, so
 * meshes read back have an empty cycle list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.IO.Compression;

internal sealed class PlanarMesh
{
    /// <summary>
    /// Triangle corners as indices into Points, three per triangle in order; Build and the edge and
    /// area helpers read the list in triples.
    /// </summary>
    public List<int> VertexIds = new List<int>();

    public List<Vector2D> Points = new List<Vector2D>();

    /// <summary>
    /// Closed vertex loops, each an array of indices into Points.
    /// </summary>
    internal List<int[]> Cycles = new List<int[]>();

    public PlanarMesh()
    {
    }

    /// <summary>
    /// Each sample's points become one group, so sample order sets the point numbering in the built
    /// mesh.
    /// </summary>
    public static PlanarMesh FromSketch(SampleSet sampleSet)
    {
        List<List<Vector2D>> pointGroups = sampleSet.GetSamples()
            .Select(polygon => polygon.GetPoints())
            .ToList();

        return Build(pointGroups, default(ComparisonOp));
    }

    public static PlanarMesh FromPointGroups(List<List<Vector2D>> pointGroups)
    {
        PlanarMesh mesh = Build(pointGroups, default(ComparisonOp));

        return mesh;
    }

    /// <summary>
    /// Stores the given lists as they are, with no check that ids or cycles fit inside points;
    /// later changes to the caller's lists show in the mesh.
    /// </summary>
    public static PlanarMesh Create(List<Vector2D> points, List<int> vertexIds, List<int[]> cycles)
    {
        PlanarMesh mesh = new PlanarMesh();

        mesh.Points = points;

        mesh.VertexIds = vertexIds;

        mesh.Cycles = cycles;

        return mesh;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public List<int[]> GetCycles()
    {
        return Cycles;
    }

    /// <summary>
    /// Appends the second mesh after the first: its point indices, in both VertexIds and Cycles,
    /// are raised by the first mesh's point count so they still name the same points in the joined
    /// list. With 4 points in the first mesh, index 2 of the second becomes 6. The Concat calls
    /// build new lists, so neither input's lists change, though the first mesh's cycle arrays are
    /// shared with the result.
    /// </summary>
    public static PlanarMesh Merge(PlanarMesh first, PlanarMesh second)
    {
        PlanarMesh merged = new PlanarMesh();

        merged.VertexIds = first.VertexIds;

        merged.Points = first.Points;

        merged.Cycles = first.Cycles;

        int offset = first.Points.Count();

        IEnumerable<int> shiftedIds = second.VertexIds
            .Select(index => index + offset);

        merged.VertexIds = merged.VertexIds
            .Concat(shiftedIds)
            .ToList();

        IEnumerable<int[]> shiftedCycles = second.Cycles
            .Select(cycle => cycle.Select(index => index + offset).ToArray());

        merged.Cycles = merged.Cycles
            .Concat(shiftedCycles)
            .ToList();

        merged.Points = merged.Points
            .Concat(second.Points)
            .ToList();

        return merged;
    }

    /// <summary>
    /// Writes ids and points as space-separated text in Indices and Vertices children of a Mesh
    /// element; an empty list leaves its child empty. Cycles are not written.
    /// </summary>
    public XElement ToXml()
    {
        XElement indices = new XElement("Indices");

        XElement vertices = new XElement("Vertices");

        if (VertexIds.Count > 0)
        {
            indices.Add(string.Join(" ", VertexIds.Select(index => index.ToString())));
        }

        if (Points.Count > 0)
        {
            vertices.Add(string.Join(" ", Points.Select(point => point.ToString())));
        }

        XElement mesh = new XElement("Mesh");

        mesh.Add(indices);

        mesh.Add(vertices);

        return mesh;
    }

    public override string ToString()
    {
        string text = ToXml()
            .ToString();

        return text;
    }

    public static PlanarMesh FromXml(XElement element)
    {
        PlanarMesh mesh = new PlanarMesh();

        // Empty entries are removed, so an empty Indices element gives no ids.
        List<int> vertexIds = element.Element("Indices").Value.Split(new char[]
            {
                ' '
            }, StringSplitOptions.RemoveEmptyEntries)
            .Select(text => int.Parse(text))
            .ToList();

        mesh.VertexIds = vertexIds;

        // Vertex text is split on each single space and every piece is handed to Vector2D.Parse.
        List<Vector2D> points = element.Element("Vertices").Value.Split(new string[]
            {
                " "
            }, StringSplitOptions.None)
            .Select(text => Vector2D.Parse(text))
            .ToList();

        mesh.Points = points;

        // Cycles stays empty, since the XML holds none.
        return mesh;
    }

    /// <summary>
    /// Null or empty text gives null rather than an empty mesh.
    /// </summary>
    public static PlanarMesh Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        PlanarMesh mesh = FromXml(XElement.Parse(text));

        return mesh;
    }

    /// <summary>
    /// Packs the mesh into a zip archive with one entry named data. The entry holds the id count
    /// and the coordinate count (two per point) as 32-bit integers, then each id as a 32-bit
    /// integer, then X and Y of each point as 64-bit doubles, all in the machine's byte order as
    /// BitConverter and Buffer.BlockCopy give it. Three ids and three points give 8 + 12 + 48 = 68
    /// bytes before compression. A null mesh gives an empty array; Cycles is not stored.
    /// </summary>
    public static byte[] ToBytes(PlanarMesh mesh)
    {
        if (mesh == null)
        {
            return new byte[0];
        }

        int indexCount = mesh.VertexIds.Count();

        int coordinateCount = mesh.Points.Count() * 2;

        int[] indices = mesh.VertexIds.ToArray();

        byte[] indexBytes = new byte[indices.Length * 4];

        Buffer.BlockCopy(
            indices, 0,
            indexBytes, 0,
            indexBytes.Length);

        double[] coordinates = mesh.Points
            .SelectMany(point => new List<double> { point.X, point.Y })
            .ToArray();

        byte[] coordinateBytes = new byte[coordinates.Length * 8];

        Buffer.BlockCopy(
            coordinates, 0,
            coordinateBytes, 0,
            coordinateBytes.Length);

        using (MemoryStream output = new MemoryStream())
        {

            // The archive is opened with leaveOpen set so the memory stream outlives it; the
            // archive must be disposed before ToArray so the zip's closing records are written.
            using (ZipArchive archive = new ZipArchive(output, ZipArchiveMode.Create, true))
            {
                using (Stream entryStream = archive.CreateEntry("data", CompressionLevel.Optimal).Open())
                {
                    byte[] indexCountBytes = BitConverter.GetBytes(indexCount);

                    entryStream.Write(indexCountBytes, 0, indexCountBytes.Length);

                    byte[] coordinateCountBytes = BitConverter.GetBytes(coordinateCount);

                    entryStream.Write(coordinateCountBytes, 0, coordinateCountBytes.Length);

                    entryStream.Write(indexBytes, 0, indexBytes.Length);

                    entryStream.Write(coordinateBytes, 0, coordinateBytes.Length);
                }
            }

            return output.ToArray();
        }
    }

    /// <summary>
    /// Reads the layout written by ToBytes. Null input gives null; Single throws unless exactly one
    /// entry is named data.
    /// </summary>
    public static PlanarMesh FromBytes(byte[] data)
    {
        if (data == null)
        {
            return null;
        }

        using (MemoryStream input = new MemoryStream(data))
        {
            using (ZipArchive archive = new ZipArchive(input, ZipArchiveMode.Read))
            {
                using (Stream entryStream = archive.Entries.Single(entry => entry.Name == "data").Open())
                {
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        entryStream.CopyTo(buffer);

                        byte[] content = buffer.ToArray();

                        int indexCount = BitConverter.ToInt32(content.Take(4).ToArray(), 0);

                        int coordinateCount = BitConverter.ToInt32(content.Skip(4).Take(4).ToArray(), 0);

                        byte[] indexBytes = new byte[4 * indexCount];

                        // Ids start right after the 8-byte header of two counts.
                        Array.Copy(content, 8, indexBytes, 0, 4 * indexCount);

                        List<int> vertexIds = Enumerable.Range(0, indexBytes.Length / 4)
                            .Select(position => BitConverter.ToInt32(indexBytes, position * 4))
                            .ToList();

                        double[] coordinates = new double[coordinateCount];

                        // Coordinates start after the header and the ids, at 4 * (2 + indexCount)
                        // bytes, e.g. 20 for three ids.
                        Buffer.BlockCopy(
                            content, 4 * (2 + indexCount),
                            coordinates, 0,
                            coordinateCount * 8
                        );

                        List<Vector2D> points = new List<Vector2D>();

                        // Coordinates are paired as X, Y; an unpaired last value would be dropped.
                        for (int position = 0; position < coordinates.Length - 1; position = position + 2)
                        {
                            Vector2D point = new Vector2D(coordinates[position], coordinates[position + 1]);

                            points.Add(point);
                        }

                        // Cycles is left empty.
                        return new PlanarMesh()
                        {
                            VertexIds = vertexIds,
                            Points = points
                        };
                    }
                }
            }
        }
    }

    /// <summary>
    /// Points of all groups are joined in group order, and the ids from VertexIndexer are read as
    /// positions in that joined list.
    /// </summary>
    private static PlanarMesh Build(List<List<Vector2D>> pointGroups, ComparisonOp comparison)
    {
        List<int> indices = VertexIndexer
            .ComputeIndices(pointGroups, comparison)
            .ToList();

        List<Vector2D> allPoints = pointGroups.SelectMany(group => group)
            .ToList();

        List<Vector2D> points = allPoints;

        double averageArea = AverageDoubleArea(indices, points);

        // Degenerate holds positions in the id list, not vertex ids, so the filter below drops
        // whole triangles.
        HashSet<int> degenerate = FindDegenerateIndices(indices, points, averageArea);

        indices = indices
            .Where((index, position) => !degenerate.Contains(position))
            .ToList();

        // Points that no kept triangle uses.
        List<int> removed = Enumerable
            .Range(0, points.Count)
            .Except(indices)
            .ToList();

        // Each id is lowered by the number of removed points below it so it still names the same
        // point after removal: with points 1 and 3 removed, id 4 becomes 2.
        indices = indices
            .Select(index => index - removed.Count(removedIndex => removedIndex < index))
            .ToList();

        points = points
            .Where((point, position) => !removed.Contains(position))
            .ToList();

        PlanarMesh mesh = new PlanarMesh();

        mesh.VertexIds = indices;

        // When no point was removed, or no triangle remains, the joined points are kept and each
        // input group becomes one loop; otherwise loops are traced from the outline edges of the
        // kept triangles.
        if (removed.Count == 0 || indices.Count == 0)
        {
            mesh.Points = allPoints;

            mesh.Cycles = SequentialCycles(pointGroups);
        }
        else
        {
            mesh.Points = points;

            mesh.Cycles = FindBoundaryCycles(indices);
        }

        return mesh;
    }

    private static List<int[]> FindBoundaryCycles(List<int> indices)
    {
        List<int[]> cycles = TraceCycles(
            BuildAdjacency(
                CollectBoundaryEdges(indices)));

        return cycles;
    }

    /// <summary>
    /// Toggles each triangle's three edges, so an edge shared by two triangles, in either
    /// direction, cancels out and only edges used an odd number of times remain. Where each inner
    /// edge joins two triangles, those are the outline edges. Assumes the id count is a multiple of
    /// three.
    /// </summary>
    private static HashSet<(int, int)> CollectBoundaryEdges(List<int> indices)
    {
        HashSet<(int, int)> edges = new HashSet<(int, int)>();

        int position = 0;

        while (position < indices.Count)
        {
            int first = indices[position];

            int second = indices[position + 1];

            int third = indices[position + 2];

            ToggleEdge(edges, first, second);

            ToggleEdge(edges, second, third);

            ToggleEdge(edges, third, first);

            position = position + 3;
        }

        return edges;
    }

    /// <summary>
    /// Makes an undirected neighbour list: each edge is entered at both ends, so a vertex on one
    /// simple loop has two neighbours.
    /// </summary>
    private static Dictionary<int, List<int>> BuildAdjacency(HashSet<(int, int)> edges)
    {
        (int, int) edge = default;

        Dictionary<int, List<int>> adjacency = new Dictionary<int, List<int>>(edges.Count * 2);

        foreach ((int, int) current in edges)
        {
            edge = current;

            List<int>
                startNeighbours;

            if (!adjacency.TryGetValue(edge.Item1, out startNeighbours))
            {
                startNeighbours = new List<int>(2);

                adjacency[edge.Item1] = startNeighbours;
            }

            startNeighbours.Add(edge.Item2);

            List<int>
                endNeighbours;

            if (!adjacency.TryGetValue(edge.Item2, out endNeighbours))
            {
                endNeighbours = new List<int>(2);

                adjacency[edge.Item2] = endNeighbours;
            }

            endNeighbours.Add(edge.Item1);
        }

        return adjacency;
    }

    /// <summary>
    /// Walks loops by consuming edges. From a start vertex it takes the first remaining neighbour,
    /// deletes that edge at both ends, and keeps stepping to the current vertex's first remaining
    /// neighbour until it returns to the start. Since used edges are gone, a vertex shared by two
    /// loops is met again later as a key with edges left and yields the second loop. Loops under
    /// three vertices are dropped. The walk relies on every reached vertex having a remaining edge,
    /// as on a closed outline; loop direction and start follow HashSet enumeration order.
    /// </summary>
    private static List<int[]> TraceCycles(Dictionary<int, List<int>> adjacency)
    {
        int start = default;

        List<int[]> cycles = new List<int[]>();
        
        foreach (int key in adjacency.Keys.ToList())
        {
            start = key;

            List<int>
                neighbours = adjacency[start];

            if (neighbours.Count == 0)
            {
                continue;
            }

            List<int>
                cycle = new List<int>()
                {
                    start
                };

            int current = neighbours[0];
            
            neighbours.RemoveAt(0);

            // Removing the edge at both ends keeps it from being walked back or used again.
            adjacency[current].Remove(start);
            while (current != start)
            {
                int previous = current;

                cycle.Add(current);

                current = adjacency[current][0];

                adjacency[previous].RemoveAt(0);

                adjacency[current].Remove(previous);
            }

            if (cycle.Count > 2)
            {
                cycles.Add(cycle.ToArray());
            }
        }

        return cycles;
    }

    /// <summary>
    /// Stores an edge in whichever direction it was first seen and removes it when met again in
    /// either direction. With triangles (0,1,2) and (2,1,3), edge (1,2) is added by the first and
    /// removed when the second toggles (2,1).
    /// </summary>
    private static void ToggleEdge(
        HashSet<(int, int)> edges, int from, int to)
    {
        if (edges.Contains((to, from)))
        {
            edges.Remove((to, from));

            return;
        }

        if (edges.Contains((from, to)))
        {
            edges.Remove((from, to));

            return;
        }

        edges.Add((from, to));
    }
    
    /// <summary>
    /// Numbers points straight through the groups: group sizes 3 and 4 give loops [0,1,2] and
    /// [3,4,5,6], matching the joined point list.
    /// </summary>
    private static List<int[]> SequentialCycles(List<List<Vector2D>> pointGroups)
    {
        List<int[]> cycles = new List<int[]>();

        int start = 0;

        for (int group = 0; group < pointGroups.Count; group++)
        {
            cycles.Add(
                Enumerable
                    .Range(start, pointGroups[group].Count)
                    .ToArray()
            );

            start = start + pointGroups[group].Count;
        }

        return cycles;
    }

    /// <summary>
    /// Absolute cross-product value, twice the triangle's area: (0,0), (2,0), (0,2) gives 4.
    /// </summary>
    private static double DoubleArea(Vector2D first, Vector2D second, Vector2D third)
    {
        double area
            = Math.Abs(first.X * (second.Y - third.Y) + second.X * (third.Y - first.Y) + third.X * (first.Y - second.Y));

        return area;
    }

    /// <summary>
    /// Mean of DoubleArea over the triangles. With fewer than three ids the divisor is 0 and the
    /// result is NaN, but then no triangle is tested against it.
    /// </summary>
    private static double AverageDoubleArea(List<int> indices, List<Vector2D> points)
    {
        double total = 0;

        int position = 0;

        while (position < indices.Count - 2)
        {
            int first = indices[position];

            int second = indices[position + 1];

            int third = indices[position + 2];

            total = total + DoubleArea(points[first], points[second], points[third]);

            position = position + 3;
        }

        return total / (indices.Count / 3);
    }
    
    /// <summary>
    /// A triangle is a sliver when its doubled area is under a thousandth of the mean doubled area
    /// (under 0.2 when the mean is 200), or when its smallest angle is under 0.001 radians.
    /// </summary>
    private static bool IsSliver(
        Vector2D first, Vector2D second, Vector2D third, double averageArea)
    {
        if (DoubleArea(first, second, third) < averageArea * 0.001)
        {
            return true;
        }

        return MinAngle(first, second, third) < 0.001;
    }

    /// <summary>
    /// Gets two angles from the law of cosines, each at the vertex where its two sides meet, and
    /// the third as what is left of pi.
    /// </summary>
    private static double MinAngle(
        Vector2D first, Vector2D second, Vector2D third)
    {
        double sideA = Vector2D.Distance(first, second);

        double sideB = Vector2D.Distance(second, third);

        double sideC = Vector2D.Distance(third, first);

        double angleAtSecond =
            Math.Acos(
                (Math.Pow(sideA, 2) + Math.Pow(sideB, 2) - Math.Pow(sideC, 2))
                / (2 * sideA * sideB));

        double angleAtThird =
            Math.Acos(
                (Math.Pow(sideB, 2) + Math.Pow(sideC, 2) - Math.Pow(sideA, 2))
                / (2 * sideB * sideC));

        double angleAtFirst = Math.PI - angleAtSecond - angleAtThird;

        double smallest =
            new List<double>
            {
                angleAtSecond,
                angleAtThird,
                angleAtFirst
            }
            .Min();

        return smallest;
    }

    /// <summary>
    /// Marks all three positions of any triangle that repeats a vertex id or is a sliver; ids past
    /// the last full triple are not read.
    /// </summary>
    private static HashSet<int> FindDegenerateIndices(
        List<int> indices, List<Vector2D> points, double averageArea)
    {
        HashSet<int> degenerate = new HashSet<int>();

        for (int position = 0; position < indices.Count - 2; position = position + 3)
        {
            int first = indices[position];

            int second = indices[position + 1];

            int third = indices[position + 2];

            bool repeated = first == second || first == third || second == third;

            Vector2D firstPoint = points[first];

            Vector2D secondPoint = points[second];

            Vector2D thirdPoint = points[third];

            if (repeated || IsSliver(firstPoint, secondPoint, thirdPoint, averageArea))
            {
                degenerate.Add(position);

                degenerate.Add(position + 1);

                degenerate.Add(position + 2);
            }
        }

        return degenerate;
    }
}
