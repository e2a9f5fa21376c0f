/*
 * Computes the volume enclosed by a triangle mesh. Create flattens the input polygons into one
 * vertex list and asks MeshBuilder for triangle indices into that list. ComputeVolume then adds,
 * for each triangle, the signed volume of the tetrahedron it forms with the first vertex, and
 * returns the absolute value of the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 网格体积计算器
/// </summary>
internal sealed class MeshVolumeCalculator
{
    // 索引
    public List<int> Indices = new List<int>();
    // 顶点
    public List<Vector32> Vertices = new List<Vector32>();


    /// <summary>
    /// 创建网格体积计算器
    /// </summary>
    /// <param name="areas">顶点列表</param>
    /// <param name="kind">比较方式</param>
    /// <param name="constraints">约束条件</param>
    /// <returns>网格体积计算器</returns>
    public static MeshVolumeCalculator Create(List<List<Vector32>> areas, ComparisonKind kind, Constraints constraints)
    {
        return Build(areas, kind, constraints);
    }

    /// <summary>
    /// 根据顶点列表构建索引和顶点
    /// </summary>
    /// <param name="areas">顶点列表</param>
    /// <param name="kind">比较方式</param>
    /// <param name="constraints">约束条件</param>
    /// <returns>网格体积计算器</returns>
    private static MeshVolumeCalculator Build(List<List<Vector32>> areas, ComparisonKind kind, Constraints constraints)
    {
        // 构建索引列表
        List<int> indices = MeshBuilder.BuildIndices(areas, kind, constraints).ToList();
        // 存储顶点列表
        List<Vector32> geoPoints = areas.SelectMany(x => x).ToList();

        // Vertices holds the areas concatenated in order, so the indices from BuildIndices must
        // refer to positions in that flattened list.
        return new MeshVolumeCalculator
        {
            Indices = indices,
            Vertices = geoPoints
        };
    }

    /// <summary>
    /// 计算体积
    /// </summary>
    /// <returns>体积</returns>
    public double ComputeVolume()
    {
        // 判断索引列表和顶点列表是否为空
        if (this.Indices == null || this.Indices.Count == 0 || this.Vertices == null || this.Vertices.Count == 0)
        {
            throw new Exception("TriangulatorBuilder(): the count of vertices and indices can not be 0");
        }
        // 判断索引列表的长度是否为3的倍数
        if (this.Indices.Count % 3 != 0)
        {
            throw new Exception("the count of indices must be a multiple of 3");
        }

        // 计算体积
        List<double> volumes = new List<double>();
        // Each group of three indices is one triangle; the count check above guarantees that i + 2
        // is in range.
        for (int i = 0; i < this.Indices.Count; i += 3)
        {
            // 计算四面体体积
            volumes.Add(this.TetrahedronVolume(this.Vertices[this.Indices[i]], this.Vertices[this.Indices[i + 1]], this.Vertices[this.Indices[i + 2]]));
        }

        // For a closed, consistently wound surface, the signed parts lying outside the shape
        // cancel out; Abs makes the result the same for either winding.
        return Math.Abs(volumes.Sum());
    }

    /// <summary>
    /// 计算三角形与第一个顶点构成的四面体的有向体积
    /// </summary>
    /// <param name="A">顶点A</param>
    /// <param name="B">顶点B</param>
    /// <param name="C">顶点C</param>
    /// <returns>有向体积</returns>
    private double TetrahedronVolume(Vector32 A, Vector32 B, Vector32 C)
    {
        // The first vertex serves as the common apex; triangles that include it contribute zero,
        // and for a closed mesh the choice of apex does not change the total.
        var forth_vertex = this.Vertices[0];

        A = A - forth_vertex;
        B = B - forth_vertex;
        C = C - forth_vertex;

        // 计算四面体体积
        double part1 = C.X * B.Y * A.Z;
        double part2 = B.X * C.Y * A.Z;
        double part3 = C.X * A.Y * B.Z;
        double part4 = A.X * C.Y * B.Z;
        double part5 = B.X * A.Y * C.Z;
        double part6 = A.X * B.Y * C.Z;
        return (1.0 / 6.0) * (-part1 + part2 + part3 - part4 - part5 + part6);
    }
}
