/*
 * Holds an integer 2D point whose floating-point constructors round to the nearest long,
 * optionally after scaling by a factor. Addition and subtraction work component by component, and
 * ==, != and Equals all reduce to comparing X and Y.
 */
using System;

/// <summary>
/// 整数坐标点结构体
/// </summary>
internal struct Point2
{
    // <summary> X坐标 </summary>
    public long X;

    // <summary> Y坐标 </summary>
    public long Y;

    // 构造函数
    public Point2(Point2 other)
    {
        this.X = other.X;
        this.Y = other.Y;
    }

    // 构造函数
    public Point2(long x, long y)
    {
        this.X = x;
        this.Y = y;
    }

    // <summary> 根据浮点数坐标点构造 </summary>
    public Point2(double x, double y)
    {
        // Math.Round defaults to rounding halves to even before the cast, so 2.5 becomes 2 and 3.5
        // becomes 4.
        this.X = (long)Math.Round(x);
        this.Y = (long)Math.Round(y);
    }

    // <summary> 根据二维向量构造 </summary>
    public Point2(Vector2D point)
    {
        this.X = (long)Math.Round(point.X);
        this.Y = (long)Math.Round(point.Y);
    }

    // <summary> 根据另一个点和缩放比例构造 </summary>
    public Point2(Point2 other, double scale)
    {
        // Scaling happens before rounding, so (3, 5) with scale 0.5 gives 1.5 and 2.5, which both
        // round to 2, giving (2, 2).
        this.X = (long)Math.Round(other.X * scale);
        this.Y = (long)Math.Round(other.Y * scale);
    }

    // <summary> 根据二维向量和缩放比例构造 </summary>
    public Point2(Vector2D point, double scale)
    {
        this.X = (long)Math.Round(point.X * scale);
        this.Y = (long)Math.Round(point.Y * scale);
    }

    // ==
    public static bool operator ==(Point2 point1, Point2 point2)
    {
        if (point1.X == point2.X && point1.Y == point2.Y)
        {
            return true;
        }
        return false;
    }

    // !=
    public static bool operator !=(Point2 point1, Point2 point2)
    {
        if (point1.X != point2.X || point1.Y != point2.Y)
        {
            return true;
        }
        return false;
    }

    // +
    public static Point2 operator +(Point2 point1, Point2 point2)
    {
        // In the default unchecked context, a sum beyond the long range wraps instead of throwing.
        return new Point2(point1.X + point2.X, point1.Y + point2.Y);
    }

    // -
    public static Point2 operator -(Point2 point1, Point2 point2)
    {
        return new Point2(point1.X - point2.X, point1.Y - point2.Y);
    }

    // 转换成字符串
    public override string ToString()
    {
        // Prints the fields under the labels XOffset and YOffset, e.g. { XOffset:3, YOffset:-4 }.
        return $"{{ XOffset:{this.X}, YOffset:{this.Y} }}";
    }

    // 判断两个点是否相等
    public override bool Equals(object obj)
    {
        // A boxed Point2 is unboxed and compared field by field, and null or any other type gives
        // false.
        if (obj != null && obj is Point2)
        {
            Point2 other = (Point2)obj;
            return this == other;
        }
        return false;
    }

    // 获取哈希码
    public override int GetHashCode()
    {
        return 0;
    }
}
