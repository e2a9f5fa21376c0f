/// <summary>
/// A 2D affine transform [a b; c d] with the translation (e, f), in the row-vector convention of
/// PDF/SVG: a point p maps to (a*x + c*y + e, b*x + d*y + f). A new matrix is the identity.
/// </summary>
public sealed class AffineMatrix
{
    private double a;
    private double b;
    private double c;
    private double d;
    private double e;
    private double f;

    public AffineMatrix()
    {
        Reset();
    }

    public AffineMatrix(double a, double b, double c, double d, double e, double f)
    {
        this.a = a;
        this.b = b;
        this.c = c;
        this.d = d;
        this.e = e;
        this.f = f;
    }

    public double GetA() { return a; }

    public double GetB() { return b; }

    public double GetC() { return c; }

    public double GetD() { return d; }

    public double GetE() { return e; }

    public double GetF() { return f; }

    /// <summary>A translation by (x, y).</summary>
    public static AffineMatrix CreateTranslation(double x, double y)
    {
        return new AffineMatrix(1d, 0d, 0d, 1d, x, y);
    }

    /// <summary>Appends <paramref name="m"/>: the result applies this transform first, then m.</summary>
    public void Append(AffineMatrix m)
    {
        Set(Multiply(this, m));
    }

    /// <summary>Prepends <paramref name="m"/>: the result applies m first, then this transform.</summary>
    public void Prepend(AffineMatrix m)
    {
        Set(Multiply(m, this));
    }

    /// <summary>Resets to the identity.</summary>
    public void Reset()
    {
        a = 1d; b = 0d; c = 0d; d = 1d; e = 0d; f = 0d;
    }

    public Vector2D Transform(Vector2D p)
    {
        return TransformPoint(p);
    }

    public Vector2D TransformPoint(Vector2D p)
    {
        return new Vector2D(a * p.X + c * p.Y + e, b * p.X + d * p.Y + f);
    }

    // first applied, then second
    private static AffineMatrix Multiply(AffineMatrix first, AffineMatrix second)
    {
        return new AffineMatrix(
            first.a * second.a + first.b * second.c,
            first.a * second.b + first.b * second.d,
            first.c * second.a + first.d * second.c,
            first.c * second.b + first.d * second.d,
            first.e * second.a + first.f * second.c + second.e,
            first.e * second.b + first.f * second.d + second.f);
    }

    private void Set(AffineMatrix m)
    {
        a = m.a; b = m.b; c = m.c; d = m.d; e = m.e; f = m.f;
    }
}
