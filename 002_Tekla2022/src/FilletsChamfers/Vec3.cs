/// <summary>
/// A mutable three-component float vector whose static helpers take ref and out parameters, so
/// results are written in place or into an out variable rather than returned. Components can be
/// read and set by name or by index, where 0 is X, 1 is Y and 2 is Z, and any other index throws
/// IndexOutOfRangeException. Negate and Normalize change the vector that is passed in.
/// </summary>
internal struct Vec3
{
    public static readonly Vec3 Zero;

    public float X;

    public float Y;

    public float Z;

    public Vec3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public float this[int index]
    {
        get
        {
            if (index == 0)
            {
                return X;
            }
            if (index == 1)
            {
                return Y;
            }
            if (index == 2)
            {
                return Z;
            }
            throw new System.IndexOutOfRangeException();
        }
        set
        {
            if (index == 0)
            {
                X = value;
            }
            else if (index == 1)
            {
                Y = value;
            }
            else
            {
                if (index != 2)
                {
                    throw new System.IndexOutOfRangeException();
                }
                Z = value;
            }
        }
    }

    public static void Subtract(ref Vec3 left, ref Vec3 right, out Vec3 result)
    {
        result.X = left.X - right.X;
        result.Y = left.Y - right.Y;
        result.Z = left.Z - right.Z;
    }

    public static void Negate(ref Vec3 vector)
    {
        vector.X = -vector.X;
        vector.Y = -vector.Y;
        vector.Z = -vector.Z;
    }

    public static void Dot(ref Vec3 left, ref Vec3 right, out float result)
    {
        float x = left.X;
        result = x * right.X + left.Y * right.Y + left.Z * right.Z;
    }

    public static void Normalize(ref Vec3 vector)
    {
        float num = vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z;
        // A zero vector has a squared length of 0, so the scale becomes positive infinity and
        // every component becomes NaN.
        num = 1f / (float)System.Math.Sqrt(num);
        vector.X *= num;
        vector.Y *= num;
        vector.Z *= num;
    }

    /// <summary>
    /// Returns the index of the component with the greatest absolute value. Because the comparisons
    /// are strict, a tie goes to the lower axis. For example, (3, -5, 5) gives 1, since |Y| = 5
    /// beats |X| = 3 and |Z| = 5 does not exceed 5.
    /// </summary>
    public static int LargestAxis(ref Vec3 vector)
    {
        int axis = 0;
        if (System.Math.Abs(vector.Y) > System.Math.Abs(vector.X))
        {
            axis = 1;
        }
        // Z is compared with whichever of X or Y won the first test.
        if (System.Math.Abs(vector.Z) > System.Math.Abs((axis != 0) ? vector.Y : vector.X))
        {
            axis = 2;
        }
        return axis;
    }

    public override string ToString()
    {
        return string.Format("<{0}, {1}, {2}>", X, Y, Z);
    }

    static Vec3()
    {
        // Zero has all three components set to 0.
        Zero = default(Vec3);
    }
}
