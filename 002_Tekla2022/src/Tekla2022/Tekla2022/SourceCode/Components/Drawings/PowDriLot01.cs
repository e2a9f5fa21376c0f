/*
 * A two-component double value used both as a point and as a vector in drawing geometry. It
 * provides arithmetic operators, exact equality and ordering, hashing, and helpers for length,
 * angle, rotation, normalization, interpolation and text conversion. Methods that return a Point2D
 * leave the instance unchanged. Rotate, Round, Normalize and the Self and Swapped setters change
 * the instance in place, so calling them on a copy (for example one read from a collection or
 * property) leaves the source untouched.
 */
using System;
using TSG = Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Drawing = Tekla.Structures.Drawing.DrawingObject;
using Polygon = Tekla.Structures.Geometry3d.Polygon;
using Line = Tekla.Structures.Geometry3d.Line;
using LineSegment = Tekla.Structures.Geometry3d.LineSegment;
using Tekla.Structures.Drawing;

/// <summary>
/// Mutable struct: assignments copy both fields, and in-place methods act only on the variable they
/// are called through.
/// </summary>
public struct Point2D : IComparable<Point2D>
{

    /// <summary>
    /// X
    /// </summary>
    public double X;

    /// <summary>
    /// Y
    /// </summary>
    public double Y;

    public Point2D(double pgw_x, double pgw_y)
    {
        X = pgw_x;
        Y = pgw_y;
    }

    public Point2D(Point2D pgw_orig)
    {
        X = pgw_orig.X;
        Y = pgw_orig.Y;
    }

    /// <summary>
    /// Orders by X first, then by Y. For example (1,5) vs (2,0) gives -1, and (1,5) vs (1,3) gives
    /// 1. If a compared coordinate is NaN, every test is false and the result is -1 in both
    /// directions.
    /// </summary>
    public int CompareTo(Point2D pgw_other)
    {
        if (this.X > pgw_other.X) return 1;
        if (this.X == pgw_other.X && Y > pgw_other.Y) return 1;
        if (this.X == pgw_other.X && Y == pgw_other.Y) return 0;
        return -1;
    }



    public static Point2D Zero()
    {
        return new Point2D(0, 0);
    }

    public Float2 ToPointF()
    {
        return new Float2((float)X, (float)Y);
    }

    public Point2D Abs()
    {
        return new Point2D(Math.Abs(X), Math.Abs(Y));
    }

    /// <summary>
    /// 计算法向量
    /// </summary>
    /// <param name="pgw_orig"></param>
    /// <returns></returns>
    public static Point2D Perpendicular(Point2D pgw_orig)
    {
        // Turns the vector a quarter turn counter-clockwise without changing its length, e.g.
        // (1,0) becomes (0,1) and (0,1) becomes (-1,0).
        return new Point2D(-pgw_orig.Y, pgw_orig.X);
    }

    public override string ToString()
    {
        return X.ToString(Culture.Invariant) + "," + Y.ToString(Culture.Invariant);
    }

    public string Format(string pgw_s)
    {
        return X.ToString(pgw_s, Culture.Invariant) + "," + Y.ToString(pgw_s, Culture.Invariant);
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Point2D Self
    {
        get
        {
            // Returns a copy; changing the result does not touch this instance.
            Point2D pgw_result = this;
            return pgw_result;
        }
        set
        {
            // Assigning to this inside a struct replaces both fields at once.
            this = value;
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Point2D Swapped
    {
        get
        {
            return new Point2D(Y, X);
        }
        set
        {
            // Components are crossed on assignment, so setting Swapped to (3,4) leaves X = 4 and Y
            // = 3.
            Y = value.X;
            X = value.Y;
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Point2D BothX
    {
        get
        {
            return new Point2D(X, X);
        }
    }

    /// <summary>
    /// YY
    /// </summary>
    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Point2D BothY
    {
        get
        {
            return new Point2D(Y, Y);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 XXY
    {
        get
        {
            return new Vector32(X, X, Y);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 XYX
    {
        get
        {
            return new Vector32(X, Y, X);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 YXX
    {
        get
        {
            return new Vector32(Y, X, X);
        }
    }

    /// <summary>
    /// YYX
    /// </summary>
    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 YYX
    {
        get
        {
            return new Vector32(Y, Y, X);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 YXY
    {
        get
        {
            return new Vector32(Y, X, Y);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 XYY
    {
        get
        {
            return new Vector32(X, Y, Y);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 XXX
    {
        get
        {
            return new Vector32(X, X, X);
        }
    }

    [System.Runtime.Serialization.IgnoreDataMember]
    [Swizzle]
    public Vector32 YYY
    {
        get
        {
            return new Vector32(Y, Y, Y);
        }
    }

    /// <summary>
    /// 重载运算符+
    /// </summary>
    /// <param name="pgw_a"></param>
    /// <param name="pgw_b"></param>
    /// <returns></returns>
    public static Point2D operator +(Point2D pgw_a, Point2D pgw_b)
    {
        return new Point2D(pgw_a.X + pgw_b.X, pgw_a.Y + pgw_b.Y);
    }

    /// <summary>
    /// 重载运算符-
    /// </summary>
    /// <param name="pgw_a"></param>
    /// <param name="pgw_b"></param>
    /// <returns></returns>
    public static Point2D operator -(Point2D pgw_a, Point2D pgw_b)
    {
        return new Point2D(pgw_a.X - pgw_b.X, pgw_a.Y - pgw_b.Y);
    }

    /// <summary>
    /// 实现-V
    /// </summary>
    /// <param name="pgw_1"></param>
    /// <returns></returns>
    public static Point2D operator -(Point2D pgw_1)
    {
        return new Point2D(-pgw_1.X, -pgw_1.Y);
    }

    /// <summary>
    /// 实现V * f
    /// </summary>
    /// <param name="pgw_1"></param>
    /// <param name="pgw_2"></param>
    /// <returns></returns>
    public static Point2D operator *(Point2D pgw_1, double pgw_2)
    {
        return new Point2D(pgw_1.X * pgw_2, pgw_1.Y * pgw_2);
    }

    /// <summary>
    /// 实现V * V
    /// </summary>
    /// <param name="pgw_1"></param>
    /// <param name="pgw_2"></param>
    /// <returns></returns>
    public static Point2D operator *(Point2D pgw_1, Point2D pgw_2)
    {
        // Component-wise product, not a dot product: (2,3) * (4,5) gives (8,15).
        return new Point2D(pgw_1.X * pgw_2.X, pgw_1.Y * pgw_2.Y);
    }

    /// <summary>
    /// 实现V / f
    /// </summary>
    /// <param name="pgw_1"></param>
    /// <param name="pgw_2"></param>
    /// <returns></returns>
    public static Point2D operator /(Point2D pgw_1, double pgw_2)
    {
        // Dividing by zero produces infinities or NaN rather than an exception; IsFinite can
        // detect this afterwards.
        return new Point2D(pgw_1.X / pgw_2, pgw_1.Y / pgw_2);
    }

    /// <summary>
    /// 实现V / V
    /// </summary>
    /// <param name="pgw_1"></param>
    /// <param name="pgw_2"></param>
    /// <returns></returns>
    public static Point2D operator /(Point2D pgw_1, Point2D pgw_2)
    {
        // Component-wise quotient; each component of the divisor is applied separately, so a zero
        // X or Y in the divisor affects only that axis.
        return new Point2D(pgw_1.X / pgw_2.X, pgw_1.Y / pgw_2.Y);
    }

    public override bool Equals(object pgw_obj)
    {
        if (!(pgw_obj is Point2D))
            return false;
        // Delegates to ==, which compares doubles exactly, so a point with a NaN coordinate never
        // equals itself.
        return this == (Point2D)pgw_obj;
    }

    public static bool operator ==(Point2D pgw_pt1, Point2D pgw_pt2)
    {
        if (pgw_pt1.X == pgw_pt2.X && pgw_pt1.Y == pgw_pt2.Y)
            return true;
        return false;
    }

    public static bool operator !=(Point2D pgw_pt1, Point2D pgw_pt2)
    {
         // Kept as the exact negation of ==, so the two operators always agree.
         if (pgw_pt1.X == pgw_pt2.X && pgw_pt1.Y == pgw_pt2.Y)
            return false;
        return true;
    }

    public override int GetHashCode()
    {
        // Each component is hashed separately and the two hashes are combined, so points equal
        // under == hash alike for ordinary values.
        int[] pgw_thisData = new int[2];
        pgw_thisData[0] = X.GetHashCode();
        pgw_thisData[1] = Y.GetHashCode();
        return HashUtilities.ComputeHash(pgw_thisData);
    }

    /// <summary>
    /// 检查是否有nan或无穷大
    /// </summary>
    /// <returns></returns>
    public bool IsFinite()
    {
        bool pgw_naninf = false;
        // The result is true only when neither coordinate is NaN or positive or negative infinity.
        pgw_naninf = double.IsNaN(X) || double.IsInfinity(X);
        pgw_naninf = pgw_naninf || double.IsNaN(Y) || double.IsInfinity(Y);
        if (!pgw_naninf) return true;
        return false;
    }

    /// <summary>
    /// 计算长度的平方
    /// </summary>
    /// <returns></returns>
    public double LengthSquared()
    {
        return this.X * this.X + this.Y * this.Y;
    }

    /// <summary>
    /// 计算向量长度
    /// </summary>
    /// <returns></returns>
    public double Length()
    {
        return Math.Sqrt(this.X * this.X + this.Y * this.Y);
    }

    /// <summary>
    /// 计算两个点之间的距离的平方
    /// </summary>
    /// <param name="pgw_other"></param>
    /// <returns></returns>
    public double DistanceSquared(Point2D pgw_other)
    {
        // Vector from this point to the other; the squared form skips the square root when only
        // comparing distances.
        Point2D v = pgw_other - this;
        return v.LengthSquared();
    }

    /// <summary>
    /// 计算从两个点之间的距离
    /// </summary>
    /// <param name="pgw_other"></param>
    /// <returns></returns>
    public double Distance(Point2D pgw_other)
    {
        Point2D v = pgw_other - this;
        return v.Length();
    }

    /// <summary>
    /// 计算向量夹角
    /// </summary>
    /// <returns></returns>
    public double Angle()
    {
        double dy = this.Y;
        double dx = this.X;
        // Atan2 returns a value in (-π, π]; adding 2π and taking the remainder maps it into [0,
        // 2π). For example (0,-1) gives -π/2, which becomes 3π/2, and (0,0) gives 0.
        double c = (Math.Atan2(dy, dx) + 2 * Math.PI) % (2 * Math.PI);
        return c;
    }

    /// <summary>
    /// 计算内积
    /// </summary>
    /// <param name="pgw_other"></param>
    /// <returns></returns>
    public double Dot(Point2D pgw_other)
    {
        return this.X * pgw_other.X + this.Y * pgw_other.Y;
    }

    /// <summary>
    /// 按照委托判断
    /// </summary>
    /// <param name="pgw_judge"></param>
    /// <returns></returns>
    public bool Any(Func<double, bool> pgw_judge)
    {
        // Short-circuits: the delegate is not called for Y when X already satisfies it.
        if (pgw_judge(this.X)) return true;
        if (pgw_judge(this.Y)) return true;
        return false;
    }

    public bool All(Func<double, bool> pgw_judge)
    {
        if (!pgw_judge(this.X)) return false;
        if (!pgw_judge(this.Y)) return false;
        return true;
    }

    /// <summary>
    /// 计算二点的叉积
    /// </summary>
    /// <param name="pgw_v1"></param>
    /// <param name="pgw_v2"></param>
    /// <returns></returns>
    public static double Cross(Point2D pgw_v1, Point2D pgw_v2)
    {
        // Z component of the 3D cross product. It is positive when v2 lies counter-clockwise from
        // v1, e.g. (1,0) and (0,1) give 1, and zero when they are parallel.
        return pgw_v1.X * pgw_v2.Y - pgw_v1.Y * pgw_v2.X;
    }

    /// <summary>
    /// 计算内积
    /// </summary>
    /// <param name="pgw_v1"></param>
    /// <param name="pgw_v2"></param>
    /// <returns></returns>
    public static double Dot(Point2D pgw_v1, Point2D pgw_v2)
    {
        Point2D v = pgw_v2;
        return pgw_v1.Dot(v);
    }

    /// <summary>
    /// 绕原点转动pgw_r
    /// </summary>
    /// <param name="pgw_r"></param>
    public void Rotate(double pgw_r)
    {
        double x0 = X;
        // X is saved first because it is overwritten before Y is computed, and Y must use the old
        // X.
        X = Math.Cos(pgw_r) * x0 - Math.Sin(pgw_r) * Y;
        Y = Math.Sin(pgw_r) * x0 + Math.Cos(pgw_r) * Y;
    }

    public void Rotate(double pgw_r, Point2D pgw_o)
    {
        double x0 = X;
        // Translates so the pivot is at the origin, rotates by pgw_r radians counter-clockwise,
        // then translates back; the pivot itself stays fixed.
        X = Math.Cos(pgw_r) * (x0 - pgw_o.X) - Math.Sin(pgw_r) * (Y - pgw_o.Y) + pgw_o.X;
        Y = Math.Sin(pgw_r) * (x0 - pgw_o.X) + Math.Cos(pgw_r) * (Y - pgw_o.Y) + pgw_o.Y;
    }

    public Point2D RotatedAround(double pgw_r, Point2D pgw_o)
    {
        double tmpx = Math.Cos(pgw_r) * (X - pgw_o.X) - Math.Sin(pgw_r) * (Y - pgw_o.Y) + pgw_o.X;
        double tmpy = Math.Sin(pgw_r) * (X - pgw_o.X) + Math.Cos(pgw_r) * (Y - pgw_o.Y) + pgw_o.Y;
        return new Point2D(tmpx, tmpy);
    }

    /// <summary>
    /// 对坐标四舍五入
    /// </summary>
    /// <param name="pgw_i"></param>
    public void Round(int pgw_i)
    {
        // Math.Round with only a digit count uses banker's rounding, so 2.5 rounded to 0 digits
        // becomes 2.
        X = Math.Round(X, pgw_i);
        Y = Math.Round(Y, pgw_i);
    }

    public static Point2D Normalized(Point2D pgw_v)
    {
        double tmpscale = pgw_v.Length();
        // A zero-length vector is returned as (0,0) instead of dividing by zero.
        double scale = tmpscale == 0.0 ? 0.0 : 1 / tmpscale;
        return new Point2D(pgw_v.X * scale, pgw_v.Y * scale);
    }

    public static double Distance(Point2D pgw_start, Point2D pgw_end)
    {
        Point2D v = pgw_end - pgw_start;
        return Math.Sqrt(v.X * v.X + v.Y * v.Y);
    }

    public static Point2D Lerp(Point2D pgw_start, Point2D pgw_end, double pgw_scale)
    {
        // The factor is clamped to [0,1], so the result never leaves the segment;
        // Lerp((0,0),(10,0),1.5) gives (10,0).
        pgw_scale = Math.Min(Math.Max(pgw_scale, 0), 1);
        return pgw_start * (1 - pgw_scale) + pgw_end * pgw_scale;
    }

    public void Normalize()
    {
        double tmpscale = Length();
        // A zero vector stays (0,0); otherwise the length becomes 1.
        double scale = tmpscale == 0.0 ? 0.0 : 1 / tmpscale;
        X *= scale;
        Y *= scale;
    }

    public static double SignedAngle(Point2D pgw_p0, Point2D pgw_p1, Point2D pgw_p2)
    {
        // v0 is the direction p0→p1 and v1 is p1→p2, so the result is the turning angle at p1 in
        // radians within [-π, π]. For p0 (0,0), p1 (1,0), p2 (1,1), the dot product is 0 and the
        // cross product is 1, giving +π/2.
        Point2D v0 = Normalized(pgw_p1 - pgw_p0);
        Point2D v1 = Normalized(pgw_p2 - pgw_p1);

        // Clamping keeps Acos from returning NaN when rounding pushes the dot product slightly
        // past ±1. If either segment has zero length, its normalized vector is (0,0), the dot
        // product is 0 and the result is π/2.
        double tmpd = Math.Acos(Math.Max(-1.0, Math.Min(1.0, v0.Dot(v1))));
        // A negative cross product means a clockwise turn, so the angle's sign follows the turn
        // direction.
        if (Cross(v0, v1) < 0)
        {
            return -tmpd;
        }
        return tmpd;
    }

    public static Point2D Parse(string pgw_s)
    {
        try
        {
            // Splits at the first space, so "1 2" yields (1,2). Text with a comma separator, such
            // as ToString output, has no space and is rejected, and a third value such as "1 2 3"
            // fails to parse in the second half.
            int tmpi = pgw_s.IndexOf(' ');
            if (tmpi != -1)
            {
                double tmpx = double.Parse(pgw_s.Substring(0, tmpi), Culture.Invariant);
                double tmpy = double.Parse(pgw_s.Substring(tmpi + 1, pgw_s.Length - (tmpi + 1)), Culture.Invariant);
                return new Point2D(tmpx, tmpy);
            }
        }
        catch { }
        // Reached whenever no point was returned; the message wraps the offending input between
        // two pooled strings.
        throw new ArgumentException(StringPool.GetString(744478112) + pgw_s + StringPool.GetString(744478152));
    }

}
