using System;

/// <summary>
/// A 4x4 transform matrix for row vectors (a point p becomes p * M; M41..M43 hold the translation),
/// so that A * B applies A first and then B. Built by the factory methods below, read through Apply.
/// </summary>
internal sealed class AngleMath
{
    public double M11, M12, M13, M14;
    public double M21, M22, M23, M24;
    public double M31, M32, M33, M34;
    public double M41, M42, M43, M44;

    /// <summary>The identity.</summary>
    public static AngleMath CreateIdentity()
    {
        return new AngleMath { M11 = 1d, M22 = 1d, M33 = 1d, M44 = 1d };
    }

    /// <summary>Rotation by an angle (radians, counter-clockwise) around the Z axis.</summary>
    public static AngleMath CreateRotationZ(double angle)
    {
        AngleMath m = CreateIdentity();
        double cos = Math.Cos(angle);
        double sin = Math.Sin(angle);
        m.M11 = cos;
        m.M12 = sin;
        m.M21 = -sin;
        m.M22 = cos;
        return m;
    }

    public static AngleMath RotateAroundZ(double angle) => CreateRotationZ(angle);

    public static AngleMath Rotation(double angle) => CreateRotationZ(angle);

    /// <summary>Rotation by an angle (radians) around the vertical Y axis, turning the X-Z plane of a model.</summary>
    public static AngleMath FromAngle(double angle)
    {
        AngleMath m = CreateIdentity();
        double cos = Math.Cos(angle);
        double sin = Math.Sin(angle);
        m.M11 = cos;
        m.M13 = -sin;
        m.M31 = sin;
        m.M33 = cos;
        return m;
    }

    public static AngleMath CreateRotation(double angle) => FromAngle(angle);

    /// <summary>Scaling along the three axes.</summary>
    public static AngleMath CreateScale(double x, double y, double z)
    {
        AngleMath m = CreateIdentity();
        m.M11 = x;
        m.M22 = y;
        m.M33 = z;
        return m;
    }

    /// <summary>Translation by an offset.</summary>
    public static AngleMath CreateTranslation(double x, double y, double z)
    {
        AngleMath m = CreateIdentity();
        m.M41 = x;
        m.M42 = y;
        m.M43 = z;
        return m;
    }

    public static AngleMath CreateTranslation(Vector3D offset) => CreateTranslation(offset.X, offset.Y, offset.Z);

    public static AngleMath FromOffset(Vector3D offset) => CreateTranslation(offset.X, offset.Y, offset.Z);

    /// <summary>The inverse matrix (Gauss-Jordan elimination with partial pivoting).</summary>
    public static AngleMath Invert(AngleMath m)
    {
        double[,] a = m.ToArray();
        double[,] inv = CreateIdentity().ToArray();
        for (int col = 0; col < 4; col++)
        {
            int pivot = col;
            for (int row = col + 1; row < 4; row++)
            {
                if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                {
                    pivot = row;
                }
            }
            if (Math.Abs(a[pivot, col]) < 1e-300)
            {
                throw new InvalidOperationException("The matrix can not be inverted.");
            }
            if (pivot != col)
            {
                for (int k = 0; k < 4; k++)
                {
                    double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
                    t = inv[col, k]; inv[col, k] = inv[pivot, k]; inv[pivot, k] = t;
                }
            }
            double d = a[col, col];
            for (int k = 0; k < 4; k++)
            {
                a[col, k] /= d;
                inv[col, k] /= d;
            }
            for (int row = 0; row < 4; row++)
            {
                if (row == col)
                {
                    continue;
                }
                double f = a[row, col];
                if (f == 0d)
                {
                    continue;
                }
                for (int k = 0; k < 4; k++)
                {
                    a[row, k] -= f * a[col, k];
                    inv[row, k] -= f * inv[col, k];
                }
            }
        }
        return FromArray(inv);
    }

    public static AngleMath operator *(AngleMath a, AngleMath b)
    {
        double[,] x = a.ToArray();
        double[,] y = b.ToArray();
        double[,] r = new double[4, 4];
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                double s = 0d;
                for (int k = 0; k < 4; k++)
                {
                    s += x[i, k] * y[k, j];
                }
                r[i, j] = s;
            }
        }
        return FromArray(r);
    }

    /// <summary>Transforms a point (with the translation).</summary>
    public Vector3D Apply(Vector3D p)
    {
        double x = p.X * M11 + p.Y * M21 + p.Z * M31 + M41;
        double y = p.X * M12 + p.Y * M22 + p.Z * M32 + M42;
        double z = p.X * M13 + p.Y * M23 + p.Z * M33 + M43;
        double w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
        if (w != 0d && w != 1d)
        {
            return new Vector3D(x / w, y / w, z / w);
        }
        return new Vector3D(x, y, z);
    }

    public Vector3D Transform(Vector3D p) => Apply(p);

    public Vector3D TransformDirection(Vector3D v) => TransformVector(v);

    /// <summary>Transforms a direction (without the translation).</summary>
    public Vector3D TransformVector(Vector3D v)
    {
        return new Vector3D(
            v.X * M11 + v.Y * M21 + v.Z * M31,
            v.X * M12 + v.Y * M22 + v.Z * M32,
            v.X * M13 + v.Y * M23 + v.Z * M33);
    }

    private double[,] ToArray()
    {
        return new double[,]
        {
            { M11, M12, M13, M14 },
            { M21, M22, M23, M24 },
            { M31, M32, M33, M34 },
            { M41, M42, M43, M44 },
        };
    }

    private static AngleMath FromArray(double[,] a)
    {
        return new AngleMath
        {
            M11 = a[0, 0], M12 = a[0, 1], M13 = a[0, 2], M14 = a[0, 3],
            M21 = a[1, 0], M22 = a[1, 1], M23 = a[1, 2], M24 = a[1, 3],
            M31 = a[2, 0], M32 = a[2, 1], M33 = a[2, 2], M34 = a[2, 3],
            M41 = a[3, 0], M42 = a[3, 1], M43 = a[3, 2], M44 = a[3, 3],
        };
    }
}
