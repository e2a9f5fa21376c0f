/*
 * A mutable three-component float vector with indexed access and static helpers that take vectors
 * by ref and either change them in place or write results to out parameters.
 */
using System;

/// <summary>
/// Структура для хранения трёхмерного вектора или точки с плавающей точкой.
/// </summary>
internal struct Vector3
{
    /// <summary>
    /// Never assigned, so it keeps the default value (0, 0, 0).
    /// </summary>
    public static readonly Vector3 Zero;
    public float X;
    public float Y;
    public float Z;

    public Vector3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    /// <summary>
    /// Indices 0, 1 and 2 map to X, Y and Z; any other index throws IndexOutOfRangeException on
    /// both get and set.
    /// </summary>
    public float this[int index]
    {
        get
        {
            switch (index)
            {
                case 0:
                    return X;
                case 1:
                    return Y;
                case 2:
                    return Z;
                default:
                    throw new IndexOutOfRangeException();
            }
        }
        set
        {
            switch (index)
            {
                case 0:
                    X = value;
                    break;
                case 1:
                    Y = value;
                    break;
                case 2:
                    Z = value;
                    break;
                default:
                    throw new IndexOutOfRangeException();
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
        // Multiplying by the reciprocal of the length gives unit length: (3, 0, 4) has length 5
        // and becomes (0.6, 0, 0.8); a zero vector turns into NaN components.
        num = 1f / (float)Math.Sqrt(num);
        vector.X *= num;
        vector.Y *= num;
        vector.Z *= num;
    }

    /// <summary>
    /// Returns the index of the component with the largest absolute value; the strict comparisons
    /// keep the lower index on ties, so (1, -3, 3) gives 1.
    /// </summary>
    public static int LargestAxis(ref Vector3 v)
    {
        int index = 0;
        if (Math.Abs(v.Y) > Math.Abs(v.X))
        {
            index = 1;
        }
        if (Math.Abs(v.Z) > Math.Abs((index == 0 ? v.X : v.Y)))
        {
            index = 2;
        }
        return index;
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetString(-260589173), this.X, this.Y, this.Z);
    }
}
