/*
 * Tests a sphere for overlap with a line segment and with an axis-aligned box.
 */
using System;

internal struct SphereBounds
{
    public Vector32 Center;
    public float Radius;
    public bool IntersectsSegment(Vector32 start, Vector32 end)
    {
        Vector32 toCenter = this.Center - start;
        float along = toCenter.Dot(Vector32.Normalized(end - start));
        float perpendicularSquared = toCenter.Dot(toCenter) - along * along;
        float halfChordSquared = (this.Radius * this.Radius) - perpendicularSquared;
        // Negative means the infinite line passes farther than Radius from Center.
        if ((double) halfChordSquared < 0.0)
            return false;
        float halfChord = (float) Math.Sqrt((double) halfChordSquared);
        float entryDistance = along - halfChord;
        float exitDistance = along + halfChord;
        // Entry must come before the segment's end and exit after its start; e.g. center (5,1,0),
        // radius 2, segment (0,0,0)-(10,0,0): along 5, half chord about 1.73, entry 3.27, exit
        // 6.73, so true.
        return (double) entryDistance < (double) start.Distance(end) && (double) exitDistance > 0.0;
    }

    private static Func<double, double> Pow2 { get; } = x => x * x;
    public bool IntersectsBox(BoundingBox box)
    {
        Vector3D centerPoint = this.Center.ToDoubleVector3();
        Vector3D a = box.Min;
        Vector3D b = box.Max;
        double remaining = this.Radius * this.Radius;
        var pow = Pow2;
        if (centerPoint.X < a.X) remaining -= pow(centerPoint.X - a.X); else if (centerPoint.X > b.X) remaining -= pow(centerPoint.X - b.X);
        if (centerPoint.Y < a.Y) remaining -= pow(centerPoint.Y - a.Y); else if (centerPoint.Y > b.Y) remaining -= pow(centerPoint.Y - b.Y);
        if (centerPoint.Z < a.Z) remaining -= pow(centerPoint.Z - a.Z); else if (centerPoint.Z > b.Z) remaining -= pow(centerPoint.Z - b.Z);
        // Each axis outside the box subtracts its squared gap, leaving Radius squared minus
        // squared distance to the box; merely touching gives zero and returns false.
        return remaining > 0.0;
    }
}
