/*
 * Builds camera view and perspective projection matrices as AngleMath values and converts between
 * focal length and field of view in radians. The two-argument LookAt only picks an up vector and
 * hands off to the three-argument form.
 */
using System;
using System.Windows;
using System.Windows.Controls;

internal sealed class CameraMatrices
{
    public static AngleMath LookAt(Vector3D eye, Vector3D target)
    {
      Vector3D direction = eye - target;
      Vector3D forward = direction.Normalize();
      // Falls back to X-up when the view direction is near vertical (|Y| of 0.95 or more), because
      // an up vector parallel to it would make the cross product zero.
      return CameraMatrices.LookAt(eye, target, forward.Y > -0.95 && forward.Y < 0.95 ? new Vector3D(0.0, 1.0, 0.0) : new Vector3D(1.0, 0.0, 0.0));
    }

    public static AngleMath LookAt(Vector3D eye, Vector3D target, Vector3D up)
    {
      AngleMath view = AngleMath.CreateIdentity();
      Vector3D direction = eye - target;
      // For eye (0,0,5) and target at the origin, z is (0,0,1), x is (1,0,0), y is (0,1,0) and M43
      // is -5, so the camera looks along negative z.
      Vector3D zAxis = direction.Normalize();
      Vector3D side = Vector3D.Cross(up, zAxis);
      Vector3D xAxis = side.Normalize();
      Vector3D yAxis = Vector3D.Cross(zAxis, xAxis);
      view.M11 = xAxis.X;
      view.M12 = yAxis.X;
      view.M13 = zAxis.X;
      view.M14 = 0.0;
      view.M21 = xAxis.Y;
      view.M22 = yAxis.Y;
      view.M23 = zAxis.Y;
      view.M24 = 0.0;
      view.M31 = xAxis.Z;
      view.M32 = yAxis.Z;
      view.M33 = zAxis.Z;
      view.M34 = 0.0;
      view.M41 = -xAxis.Dot(eye);
      view.M42 = -yAxis.Dot(eye);
      view.M43 = -zAxis.Dot(eye);
      view.M44 = 1.0;
      return view;
    }

    public static double FieldOfViewFromFocal(double focalLength)
    {
      // A focal length of 1 gives 2*atan(1) = pi/2, a 90 degree view, and FocalLengthFromFov maps
      // that back to 1.
      return 2.0 * Math.Atan(1.0 / focalLength);
    }

    public static double FocalLengthFromFov(double fieldOfView)
    {
      return 1.0 / Math.Tan(fieldOfView * 0.5);
    }

    public static AngleMath CreatePerspective(double aspectRatio, double focalLength, double nearPlane, double farPlane)
    {
      AngleMath projection = AngleMath.CreateIdentity();
      double top = nearPlane * (1.0 / focalLength);
      double bottom = -top;
      double left = bottom * aspectRatio;
      // The frustum is symmetric, so both offsets are zero, scaleY equals the focal length and
      // scaleX is the focal length divided by the aspect ratio.
      double right = top * aspectRatio;
      double scaleX = 2.0 * nearPlane / (right - left);
      double scaleY = 2.0 * nearPlane / (top - bottom);
      double offsetX = (right + left) / (right - left);
      double offsetY = (top + bottom) / (top - bottom);
      // M34 = -1 sets w to -z, so after division depth -near maps to 0 and -far maps to 1; near
      // and far must differ or these divide by zero.
      double depthScale = -farPlane / (farPlane - nearPlane);
      double depthOffset = -farPlane * nearPlane / (farPlane - nearPlane);
      projection.M11 = scaleX;
      projection.M12 = 0.0;
      projection.M13 = offsetX;
      projection.M14 = 0.0;
      projection.M21 = 0.0;
      projection.M22 = scaleY;
      projection.M23 = offsetY;
      projection.M24 = 0.0;
      projection.M31 = 0.0;
      projection.M32 = 0.0;
      projection.M33 = depthScale;
      projection.M34 = -1.0;
      projection.M41 = 0.0;
      projection.M42 = 0.0;
      projection.M43 = depthOffset;
      projection.M44 = 0.0;
      return projection;
    }
}
