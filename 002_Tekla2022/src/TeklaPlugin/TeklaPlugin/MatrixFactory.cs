/*
 * Builds camera matrices as Angles values: a view matrix looking from a position toward a target,
 * and a perspective projection from aspect ratio, focal length and clip distances. FieldOfView and
 * FocalLength convert between a field-of-view angle in radians and a focal length measured against
 * a half-height of 1, and each undoes the other.
 */
using System;

internal class MatrixFactory
{
    public static Angles LookAt(Vector32 position, Vector32 target)
    {
        Vector32 offset = position - target;
        Vector32 direction = offset.Normalize();
        // World Y is the default up vector; when the view direction is within about 18 degrees of
        // vertical (|Y| at least 0.95), X is used instead, because crossing with a near-parallel
        // up vector collapses toward zero.
        Vector32 up = (direction.Y > -0.95 && direction.Y < 0.95)
            ? new Vector32(0, 1, 0)
            : new Vector32(1, 0, 0);
        return LookAt(position, target, up);
    }

    public static Angles LookAt(Vector32 position, Vector32 target, Vector32 up)
    {
        Angles result = Angles.ghs();
        Vector32 offset = (position - target);
        Vector32 zAxis = offset.Normalize();
        Vector32 side = Vector32.Cross(up, zAxis);

        Vector32 xAxis = side.Normalize();
        Vector32 yAxis = Vector32.Cross(zAxis, xAxis);

        // The axes fill the columns of the upper 3x3 block and the translation fills the fourth
        // row, so points are multiplied as row vectors; the Z axis points from the target back
        // toward the position.
        result.M11 = xAxis.X;
        result.M12 = yAxis.X;
        result.M13 = zAxis.X;
        result.M14 = 0;
        result.M21 = xAxis.Y;
        result.M22 = yAxis.Y;
        result.M23 = zAxis.Y;
        result.M24 = 0;
        result.M31 = xAxis.Z;
        result.M32 = yAxis.Z;
        result.M33 = zAxis.Z;
        result.M34 = 0;
        result.M41 = -xAxis.Dot(position);
        result.M42 = -yAxis.Dot(position);
        result.M43 = -zAxis.Dot(position);
        result.M44 = 1;
        return result;
    }

    /// <summary>
    /// Example: focal length 1 gives 2 * atan(1) = pi/2, a 90 degree field of view;
    /// FocalLength(pi/2) gives 1 / tan(pi/4) = 1 again.
    /// </summary>
    public static double FieldOfView(double focalLength)
    {
        double n = 2;
        double d = 1;
        double focal = focalLength;
        double l = n * Math.Atan(d / focal);
        return l;
    }

    public static double FocalLength(double fieldOfView)
    {
        double n = 1;
        double tgTeta = fieldOfView;
        double d = n / Math.Tan(tgTeta * 0.5);
        return d;
    }

    public static Angles Frustum(double aspect, double focalLength, double near, double far)
    {
        Angles result = Angles.ghs();

        // The near plane's half-height is near / focalLength, and its width is scaled by aspect;
        // for example, near 0.1 and focal length 2 give top 0.05 and bottom -0.05. Because the box
        // is symmetric, r and c come out 0.
        double top = near * (1 / focalLength);
        double bottom = -top;
        double left = bottom * aspect;
        double right = top * aspect;
        double p = 2 * near / (right - left);
        double q = 2 * near / (top - bottom);
        double r = (right + left) / (right - left);
        double c = (top + bottom) / (top - bottom);
        // With w taken from -z through M34 = -1, a point at z = -near maps to depth 0 and a point
        // at z = -far maps to depth 1.
        double e = -far / (far - near);
        double f = -far * near / (far - near);

        result.M11 = p;
        result.M12 = 0;
        result.M13 = r;
        result.M14 = 0;
        result.M21 = 0;
        result.M22 = q;
        result.M23 = c;
        result.M24 = 0;
        result.M31 = 0;
        result.M32 = 0;
        result.M33 = e;
        result.M34 = -1;
        result.M41 = 0;
        result.M42 = 0;
        result.M43 = f;
        result.M44 = 0;

        return result;
    }
}
