/*
 * Represents a plane by a normal and an offset, where a point's signed distance is normal·point
 * minus offset; distance, projection, flipping and side tests all build on that value.
 */
using System;

internal sealed class Plane
{
    private Vector32 normal;
    public double Offset;

    public Plane(Vector32 normal, double offset)
    {
        this.SetNormal(normal);
        this.Offset = offset;
    }

    public Plane(Vector32 point1, Vector32 point2, Vector32 point3)
    {
        // The normal is the cross product of the edges leaving point2, so its direction follows
        // point order: swapping point1 and point3 flips it.
        Vector32 cross = Vector32.Cross(point3 - point2, point1 - point2);
        // A near-zero cross product means the points are collinear or coincide and span no plane,
        // so construction throws.
        bool flag = cross.LengthSquared() < 5e-323;
        if (flag)
        {
            throw new Exception("L'angle do te est de 180 degres");
        }
        cross.Normalize();
        this.SetNormal(cross);
        // Offset must be zero first so SignedDistance(point2) gives plain normal·point2, which
        // puts point2 on the plane.
        this.Offset = 0.0;
        this.Offset = this.SignedDistance(point2);
    }

    public Vector32 GetNormal()
    {
        Vector32 result = this.normal;
        return result;
    }

    public void SetNormal(Vector32 value)
    {
        this.normal = value;
    }

    public void Flip()
    {
        this.normal = -this.normal;
        this.Offset = -this.Offset;
    }

    public double SignedDistance(Vector32 point)
    {
        double result = this.normal.Dot(point) - this.Offset;
        return result;
    }

    public double Distance(Vector32 point)
    {
        double val = this.SignedDistance(point);
        double result = Math.Abs(val);
        return result;
    }

    public Vector32 Project(Vector32 point)
    {
        double num = this.SignedDistance(point);
        // Stepping back along the normal by the signed distance lands on the plane when the normal
        // is unit length, e.g. normal (0,0,1), offset 2, point (1,1,5): distance 3, result
        // (1,1,2).
        Vector32 result = point - this.GetNormal() * num;
        return result;
    }

    private bool IsOnPositiveSide(Vector32 point)
    {
        bool result = this.SignedDistance(point) > 0.0;
        return result;
    }
}
