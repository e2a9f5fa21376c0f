/*
 * Plane stored as a normal and an offset: a point p lies on it when normal·p equals offset. Signed
 * distance, flipping and projection all work from that form.
 */
using System;

internal sealed class Plane
{
    private Vector3D normal;
    public double offset;

    public Plane(Vector3D normal, double offset)
    {
        SetNormal(normal);
        this.offset = offset;
    }

    public Plane(Vector3D a, Vector3D b, Vector3D c)
    {
        Vector3D computedNormal = Vector3D.Cross(c - b, a - b);
        if (computedNormal.LengthSquared() < 5e-323)
        {
            // Collinear or coincident points give a near-zero cross product.
            throw new Exception(StringTable.Get(-260635906));
        }
        computedNormal.NormalizeInPlace();
        SetNormal(computedNormal);
        offset = 0d;
        // The offset is zeroed first so SignedDistance returns normal·b; this puts b, and so a and
        // c, on the plane.
        offset = SignedDistance(b);
    }

    public Vector3D GetNormal()
    {
        return normal;
    }

    public void SetNormal(Vector3D value)
    {
        normal = value;
    }

    public void Flip()
    {
        normal = -normal;
        offset = -offset;
    }

    public double SignedDistance(Vector3D point)
    {
        return normal.Dot(point) - offset;
    }

    public double AbsoluteDistance(Vector3D point)
    {
        return Math.Abs(SignedDistance(point));
    }

    public Vector3D ProjectPoint(Vector3D point)
    {
        double distance = SignedDistance(point);
        return point - GetNormal() * distance;
    }
}
