using System;

internal struct Vector3
{
	public static readonly Vector3 Zero;
	public float X;
	public float Y;
	public float Z;
	public Vector3(float x, float y, float z)
	{
		this.X = x;
		this.Y = y;
		this.Z = z;
	}
	public float this[int index]
	{
		get
		{
			if (index != 0)
			{
				if (index != 1)
				{
					if (index == 2)
					{
						return this.Z;
					}
					throw new IndexOutOfRangeException();
				}
				return this.Y;
			}
			else
			{
				return this.X;
			}
		}
		set
		{
			if (index == 0)
			{
				this.X = value;
			}
			else if (index == 1)
			{
				this.Y = value;
			}
			else
			{
				if (index != 2)
				{
					throw new IndexOutOfRangeException();
				}
				this.Z = value;
			}
		}
	}
	public static void Subtract(ref Vector3 left, ref Vector3 right, out Vector3 result)
	{
		result.X = left.X - right.X;
		result.Y = left.Y - right.Y;
		result.Z = left.Z - right.Z;
	}
	public static void Negate(ref Vector3 vector)
	{
		vector.X = -vector.X;
		vector.Y = -vector.Y;
		vector.Z = -vector.Z;
	}
	public static void Dot(ref Vector3 left, ref Vector3 right, out float result)
	{
		result = left.X * right.X + left.Y * right.Y + left.Z * right.Z;
	}
	public static void Normalize(ref Vector3 vector)
	{
		float num = vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z;
		num = 1f / (float)Math.Sqrt((double)num);
		vector.X *= num;
		vector.Y *= num;
		vector.Z *= num;
	}
	public static int LargestAxis(ref Vector3 vector)
	{
		int axis = 0;
		if (Math.Abs(vector.Y) > Math.Abs(vector.X))
		{
			axis = 1;
		}
		if (Math.Abs(vector.Z) > Math.Abs((axis == 0) ? vector.X : vector.Y))
		{
			axis = 2;
		}
		return axis;
	}
	public override string ToString()
	{
		string format = ResourceStrings.LookupString(-337272048);
		return string.Format(format, this.X, this.Y, this.Z);
	}
}
