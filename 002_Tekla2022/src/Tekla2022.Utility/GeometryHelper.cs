/*
 * Vector helpers: a plane built from a direction and a point, the angle between two vectors, and
 * tolerance tests for right angles and parallel vectors.
 */
using System;

internal static class VectorGeometry
{
    public static Plane GetRotationResult(Vector32 fromVector, Vector32 toVector)
    {
        var normal = Vector32.Normalized(fromVector);
        // For fromVector (0,0,2) and toVector (1,1,3) the normal is (0,0,1) and the distance -3.
        var distance = -Vector32.Dot(normal, toVector);
        return new Plane(normal, distance);
    }

    public static double ComputeArcAngle(Vector32 vector1, Vector32 vector2, double tolerance)
    {
        vector1.Normalize();
        vector2.Normalize();

        if (Vector32.Dot(vector1, vector2) >= 0d)
            return 2d * Math.Asin((vector1 - vector2).Length() / 2d);

        return Math.PI - 2d * Math.Asin((-vector1 - vector2).Length() / 2d);
    }

    public static Angles RotateVector(Vector32 rotationAxis, Angles rotation)
    {
        var q = Angles.FromVector(-rotationAxis);
        return q * rotation * Angles.Conjugate(q);
    }

    public static bool IsRightAngle(Vector32 vector1, Vector32 vector2, double delta)
    {
        var dot = Math.Abs(ComputeArcAngle(vector1, vector2, 0.001) - (Math.PI / 2));

        return dot < delta;
    }

    public static bool IsParallel(Vector32 vector1, Vector32 vector2, double delta)
    {
        var dot = Vector32.Dot(vector1, vector2) / (vector1.Length() * vector2.Length());

        // Absolute cosine, so opposite vectors count as parallel too.
        return Math.Abs(dot) > 1 - delta;
    }
}
