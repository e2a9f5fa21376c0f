/*
 * Tests a bounding sphere against a line segment and against an axis-aligned box.
 */
using System;

internal struct BoundingSphere
{
	public Vector3 Center;

	public float Radius;

	public bool IntersectsRay(Vector3 rayStart, Vector3 rayEnd)
	{
		// Projects the centre onto the segment direction. Then r² minus the squared perpendicular
		// distance gives the half-chord squared. Example: centre (0,0,5), radius 1, segment from
		// origin to (0,0,10) gives entry 4 and exit 6, which counts as a hit.
		Vector3 point = Center - rayStart;
		float num = point.Dot(Vector3.Normalize(rayEnd - rayStart));
		float num2 = point.Dot(point) - num * num;
		float num3 = Radius * Radius - num2;
		if (num3 < 0f)
		{
			return false;
		}
		float num4 = (float)Math.Sqrt(num3);
		float num5 = num - num4;
		float num6 = num + num4;
		if (num5 < rayStart.Distance(rayEnd))
		{
			return num6 > 0f;
		}
		return false;
	}

	public bool IntersectsBox(BoundingBox2 box)
	{
		Vector32 min = box.Min;
		Vector32 max = box.Max;
		float radius = Radius;
		Vector32 ee = Center.ToDouble();
		Func<double, double> func = (double x) => x * x;
		double num = radius * radius;
		if (ee.X < min.X)
		{
			num -= func(ee.X - min.X);
		}
		else if (ee.X > max.X)
		{
			num -= func(ee.X - max.X);
		}
		if (ee.Y < min.Y)
		{
			num -= func(ee.Y - min.Y);
		}
		else if (ee.Y > max.Y)
		{
			num -= func(ee.Y - max.Y);
		}
		if (ee.Z < min.Z)
		{
			num -= func(ee.Z - min.Z);
		}
		else if (ee.Z > max.Z)
		{
			num -= func(ee.Z - max.Z);
		}
		return num > 0.0;
	}
}
