using System;

internal struct SphereBounds
{
    public Vector32 Center;
    public float Radius;
    public bool IntersectsSegment(Vector32 start, Vector32 end)
    {
        Vector32 vector = this.Center - start;
        float num1 = vector.Dot(Vector32.Normalized(end - start));
        float num2 = vector.Dot(vector) - num1 * num1;
        float num3 = (this.Radius * this.Radius) - num2;
        if ((double) num3 < 0.0)
            return false;
        float num4 = (float) Math.Sqrt((double) num3);
        float num5 = num1 - num4;
        float num6 = num1 + num4;
        return (double) num5 < (double) start.Distance(end) && (double) num6 > 0.0;
    }

    private static Func<double, double> Pow2 { get; } = x => x * x;
    public bool IntersectsBox(BoundingBox box)
    {
        Vector3D point1 = this.Center.ToDoubleVector3();
        Vector3D a = box.Min;
        Vector3D b = box.Max;
        double num1 = this.Radius * this.Radius;
        var pow = Pow2;
        if (point1.X < a.X) num1 -= pow(point1.X - a.X); else if (point1.X > b.X) num1 -= pow(point1.X - b.X);
        if (point1.Y < a.Y) num1 -= pow(point1.Y - a.Y); else if (point1.Y > b.Y) num1 -= pow(point1.Y - b.Y);
        if (point1.Z < a.Z) num1 -= pow(point1.Z - a.Z); else if (point1.Z > b.Z) num1 -= pow(point1.Z - b.Z);
        return num1 > 0.0;
    }
}
