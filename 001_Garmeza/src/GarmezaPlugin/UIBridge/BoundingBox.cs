using System;

/// <summary>
/// An axis-aligned box in model space. A new box is empty (Min above Max) until points are added with Expand.
/// </summary>
internal sealed class BoundingBox
{
    public Vector3D Min = new Vector3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
    public Vector3D Max = new Vector3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);

    public bool IsEmpty()
    {
        return Min.X > Max.X || Min.Y > Max.Y || Min.Z > Max.Z;
    }

    public void Expand(Vector3D point)
    {
        Min = new Vector3D(Math.Min(Min.X, point.X), Math.Min(Min.Y, point.Y), Math.Min(Min.Z, point.Z));
        Max = new Vector3D(Math.Max(Max.X, point.X), Math.Max(Max.Y, point.Y), Math.Max(Max.Z, point.Z));
    }

    /// <summary>True when the two boxes overlap or touch; an empty box intersects nothing.</summary>
    public bool Intersects(BoundingBox other)
    {
        if (other == null || IsEmpty() || other.IsEmpty())
        {
            return false;
        }
        return Min.X <= other.Max.X && Max.X >= other.Min.X
            && Min.Y <= other.Max.Y && Max.Y >= other.Min.Y
            && Min.Z <= other.Max.Z && Max.Z >= other.Min.Z;
    }
}
