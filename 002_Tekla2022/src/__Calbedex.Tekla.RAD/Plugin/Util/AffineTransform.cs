/// <summary>
/// Represents a 2D affine map as a 2x2 matrix plus an offset, applied to points as row vectors: x'
/// = m11*x + m21*y + offsetX and y' = m12*x + m22*y + offsetY. Static Create methods build
/// translation, scale, rotation and skew matrices, and the matching instance methods compose them
/// through MultiplyBy. Each new operation therefore acts after the ones already present. Invert
/// returns a separate inverse, and TransformRect gives the axis-aligned bounds of a transformed
/// rectangle. Elements change only through Set, Reset and the composing methods, because the
/// per-element setters are private.
/// </summary>
internal sealed class AffineTransform
{
    private double _m11;
    private double _m12;
    private double _m21;
    private double _m22;
    private double _offsetX;
    private double _offsetY;

    public AffineTransform()
    {
        SetM11(1);
        SetM12(0);
        SetM21(0);
        SetM22(1);
        SetOffsetX(0);
        SetOffsetY(0);
    }

    /// <summary>
    /// Reads values[0..5] in the order m11, m12, m21, m22, offsetX, offsetY; a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public AffineTransform(double[] values)
    {
        SetM11(values[0]);
        SetM12(values[1]);
        SetM21(values[2]);
        SetM22(values[3]);
        SetOffsetX(values[4]);
        SetOffsetY(values[5]);
    }

    public AffineTransform(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
    {
        SetM11(m11);
        SetM12(m12);
        SetM21(m21);
        SetM22(m22);
        SetOffsetX(offsetX);
        SetOffsetY(offsetY);
    }

    public double GetM11()
    {
        return _m11;
    }

    private void SetM11(double value)
    {
        _m11 = value;
    }

    public double GetM12()
    {
        return _m12;
    }

    private void SetM12(double value)
    {
        _m12 = value;
    }

    public double GetM21()
    {
        return _m21;
    }

    private void SetM21(double value)
    {
        _m21 = value;
    }

    public double GetM22()
    {
        return _m22;
    }

    private void SetM22(double value)
    {
        _m22 = value;
    }

    public double GetOffsetX()
    {
        return _offsetX;
    }

    private void SetOffsetX(double value)
    {
        _offsetX = value;
    }

    public double GetOffsetY()
    {
        return _offsetY;
    }

    private void SetOffsetY(double value)
    {
        _offsetY = value;
    }

    /// <summary>
    /// Builds a then b as one matrix: applying the result to a point equals applying a, then b. The
    /// offset of a passes through b's linear part before b's offset is added.
    /// </summary>
    private static AffineTransform Multiply(AffineTransform a, AffineTransform b)
    {
        return new AffineTransform(
                a.GetM11() * b.GetM11() + a.GetM12() * b.GetM21(),
                a.GetM11() * b.GetM12() + a.GetM12() * b.GetM22(),
                a.GetM21() * b.GetM11() + a.GetM22() * b.GetM21(),
                a.GetM21() * b.GetM12() + a.GetM22() * b.GetM22(),
                a.GetOffsetX() * b.GetM11() + a.GetOffsetY() * b.GetM21() + b.GetOffsetX(),
                a.GetOffsetX() * b.GetM12() + a.GetOffsetY() * b.GetM22() + b.GetOffsetY());
    }

    public void Set(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
    {
        SetM11(m11);
        SetM12(m12);
        SetM21(m21);
        SetM22(m22);
        SetOffsetX(offsetX);
        SetOffsetY(offsetY);
    }

    public void Set(AffineTransform matrix)
    {
        Set(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
    }

    /// <summary>
    /// Current * other
    /// </summary>
    public void MultiplyBy(AffineTransform other)
    {
        // The product is built from the old values in a new object before any field is
        // overwritten, so passing this instance as other works.
        Set(Multiply(this, other));
    }

    /// <summary>
    /// other * current
    /// </summary>
    public void PreMultiplyBy(AffineTransform other)
    {
        Set(Multiply(other, this));
    }

    public void Translate(double dx, double dy)
    {
        // Example: after Scale(2, 2), Translate(5, 0) sends (1, 0) to (2, 0) and then to (7, 0),
        // so the shift itself is not scaled.
        MultiplyBy(CreateTranslation(dx, dy));
    }

    public static AffineTransform CreateTranslation(double dx, double dy)
    {
        double m11 = 1;
        double m12 = 0;
        double m21 = 0;
        double m22 = 1;
        double offsetX = dx;
        double offsetY = dy;

        AffineTransform tm = new AffineTransform(m11, m12, m21, m22, offsetX, offsetY);

        return tm;
    }

    public double GetTranslateX()
    {
        return GetOffsetX();
    }

    public double GetTranslateY()
    {
        return GetOffsetY();
    }

    public void Scale(double kx, double ky)
    {
        MultiplyBy(CreateScale(kx, ky));
    }

    public static AffineTransform CreateScale(double kx, double ky)
    {
        double m11 = kx;
        double m12 = 0;
        double m21 = 0;
        double m22 = ky;

        AffineTransform tm = new AffineTransform(m11, m12, m21, m22, 0, 0);

        return tm;
    }

    /// <summary>
    /// Returns m11 directly, which equals the x scale only while no rotation or skew has been
    /// composed.
    /// </summary>
    public double GetScaleX()
    {
        return GetM11();
    }

    public double GetScaleY()
    {
        return GetM22();
    }

    public void Rotate(double angleInRads)
    {
        MultiplyBy(CreateRotation(angleInRads));
    }

    public static AffineTransform CreateRotation(double angleInRads)
    {
        // With these signs a positive angle turns (1, 0) toward (0, 1): π/2 maps (1, 0) to (0, 1)
        // and (0, 1) to (-1, 0).
        double m11 = System.Math.Cos(angleInRads);
        double m12 = System.Math.Sin(angleInRads);
        double m21 = -System.Math.Sin(angleInRads);
        double m22 = System.Math.Cos(angleInRads);

        AffineTransform tm = new AffineTransform(m11, m12, m21, m22, 0, 0);

        return tm;
    }

    public void Skew(double skewX, double skewY)
    {
        MultiplyBy(CreateSkew(skewX, skewY));
    }

    public static AffineTransform CreateSkew(double skewX, double skewY)
    {
        // Through TransformPoint this gives x' = x + tan(skewY)*y and y' = tan(skewX)*x + y.
        double m11 = 1;
        double m12 = System.Math.Tan(skewX);
        double m21 = System.Math.Tan(skewY);
        double m22 = 1;

        AffineTransform tm = new AffineTransform(m11, m12, m21, m22, 0, 0);

        return tm;
    }

    // a * d - b * c
    private double GetDeterminant()
    {
        return GetM11() * GetM22() - GetM12() * GetM21();
    }

    public AffineTransform Invert()
    {
        double det = GetDeterminant();

        // A determinant below 1e-9 in magnitude counts as singular and throws. Example: scale (2,
        // 4) with offset (6, 8) has det 8 and inverts to scale (0.5, 0.25) with offset (-3, -2),
        // which takes (6, 8) back to (0, 0).
        if (System.Math.Abs(det) < 0.000000001)
        {
            throw new System.InvalidOperationException(StringPool.GetString(744465553));
        }

        AffineTransform inverted = new AffineTransform(
                GetM22() / det, -GetM12() / det, -GetM21() / det, GetM11() / det,
                (GetM21() * GetOffsetY() - GetOffsetX() * GetM22()) / det,
                (-GetM11() * GetOffsetY() + GetOffsetX() * GetM12()) / det);

        return inverted;
    }

    public void Reset()
    {
        Set(1, 0, 0, 1, 0, 0);
    }

    public Point2D TransformPoint(Point2D point)
    {
        var res = new Point2D(GetM11() * point.X + GetM21() * point.Y + GetOffsetX(), GetM12() * point.X + GetM22() * point.Y + GetOffsetY());

        return res;
    }

    public Point2D[] TransformPoints(Point2D[] points)
    {
        Point2D[] res = new Point2D[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            res[i] = TransformPoint(points[i]);
        }
        return res;
    }

    public static AffineTransform CreateIdentity()
    {
        AffineTransform tm = new AffineTransform();
        tm.Reset();
        return tm;
    }

    /// <summary>
    /// Uses (x, y) as one corner and (x + width, y + height) as the other: (1, 2, 3, 4) gives (1,
    /// 2) and (4, 6).
    /// </summary>
    public static BoundingBox3 CreateRect(double x, double y, double width, double height)
    {
        return new BoundingBox3(new Point2D(x, y), new Point2D(x + width, y + height));
    }

    /// <summary>
    /// All four corners are transformed because, under rotation or skew, Min and Max alone can miss
    /// the extremes. The unit square turned 45° spans x from about -0.707 to 0.707, yet its Min and
    /// Max corners both land at x = 0.
    /// </summary>
    public static BoundingBox3 TransformRect(BoundingBox3 rect, AffineTransform transform)
    {
        Point2D p1 = transform.TransformPoint(rect.Min);
        Point2D p2 = transform.TransformPoint(rect.Max);
        Point2D p3 = transform.TransformPoint(new Point2D(rect.Min.X, rect.Max.Y));
        Point2D p4 = transform.TransformPoint(new Point2D(rect.Max.X, rect.Min.Y));
        double minX = System.Math.Min(System.Math.Min(p1.X, p2.X), System.Math.Min(p3.X, p4.X));
        double minY = System.Math.Min(System.Math.Min(p1.Y, p2.Y), System.Math.Min(p3.Y, p4.Y));
        double maxX = System.Math.Max(System.Math.Max(p1.X, p2.X), System.Math.Max(p3.X, p4.X));
        double maxY = System.Math.Max(System.Math.Max(p1.Y, p2.Y), System.Math.Max(p3.Y, p4.Y));
        return new BoundingBox3(new Point2D(minX, minY), new Point2D(maxX, maxY));
    }
}
