/// <summary>
/// A vector in the plane.
/// </summary>
internal sealed class Vector2
{
    public double X;

    public double Y;

    public Vector2(double x, double y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>
    /// Dot product of x and y values.
    /// </summary>
    /// <param name="to">The other vector to multiply with.</param>
    /// <returns>The dot product value.</returns>
    public double Dot(Vector2 to)
    {
        return this.X * to.X + this.Y * to.Y;
    }
    /// <summary>
    /// The norm value of that vector.
    /// </summary>
    /// <returns>The norm value of that vector.</returns>
    private double Norm() {
        return System.Math.Sqrt(this.X * X + this.Y * Y);
    }
    /// <summary>
    /// Normalization.
    /// </summary>
    public void Normalize()
    {
        double norm = this.Norm();
        this.X /= norm;
        this.Y /= norm;
    }
    /// <summary>
    /// The angle of the two vectors in relation to each other.
    /// </summary>
    /// <param name="first">The first vector.</param>
    /// <param name="second">The second vector.</param>
    /// <returns>The angle between the two vectors in degrees.</returns>
    public static double Angle(Vector2 first, Vector2 second)
    {
        double rt = System.Math.Atan2(first.X * second.Y - second.X * first.Y, first.X * second.X +
                                                                               first.Y * second.Y) * (180.0 /
                        System.Math.PI);
        return rt;
    }
}
