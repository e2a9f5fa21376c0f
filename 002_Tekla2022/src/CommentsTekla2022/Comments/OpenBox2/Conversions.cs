/*
 * Captures the state of the active Tekla view for a box comment: a screenshot, the camera and its
 * projection, and the clip planes. All of them are written to a BoxCommentLocationBuilder, and a
 * stored location model can be turned back into a camera element. Points and vectors move between
 * Tekla's axes and the comment model's axes by swapping Y and Z and negating the new Z, and
 * ToGeometryVector reverses this. Screen capture tries a GDI BitBlt of the dialog window first and
 * a Graphics screen copy second, and both use FilterRectangle to trim the window's edges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Calbedex.Plugins.Core.Comments.Models;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Point = Tekla.Structures.Geometry3d.Point;

internal static class ViewportExtensions
{
    public static bool AttachLocationImage(this BoxCommentLocationBuilder comment)
    {
        IntPtr activeWindow = ModelHelpers2.FindDialogWindowHandle();
        Logger.LogDebug("Image fetching for window handle: " + HandleValidator.GetInstance().GetWindowTitle(activeWindow), null);
        // The Graphics-based capture runs only when the GDI capture returns null after logging an
        // exception.
        Image image = GetViewImageFromWindow(activeWindow) ?? FallbackViewImageFromGraphics(activeWindow);
        byte[] arg = new ImageConverter().ConvertTo(image, typeof(byte[])) as byte[];
        // The image is disposed once its bytes have been taken, because only the bytes and the
        // base64 text are kept.
        image?.Dispose();
        // If there are no bytes, concatenating the null string leaves the data URI as the bare
        // prefix.
        string arg2 = ((arg != null) ? Convert.ToBase64String(arg) : null);
        string text = "data:image/jpeg;base64,";
        string imageDataURI = text + arg2;
        comment.Image = new PostLocationImage
        {
            Data = arg,
            FileName = "cameraView.jpeg",
            Type = ImageType.Jpeg
        };
        comment.ImageDataURI = imageDataURI;
        return true;
    }

    /// <summary>
    /// Returns false only for a null view. Otherwise it selects the view camera and builds a frame
    /// from its location, direction and up vector. Perspective views get AngleSettings with the
    /// field of view, and all other views get CircleGeometry with the zoom factor.
    /// </summary>
    public static bool AttachViewLocation(this BoxCommentLocationBuilder comment, View view)
    {
        if ((object)view == null)
        {
            return false;
        }
        bool flag = view.IsPerspectiveViewProjection();
        ViewCamera obj = new ViewCamera
        {
            View = view
        };
        obj.Select();
        Point location = obj.Location;
        Vector directionVector = obj.DirectionVector;
        Vector upVector = obj.UpVector;
        Frame3d viewFrame = new Frame3d(location, directionVector, upVector);
        CoordinateTriple camera = ToCameraModel(viewFrame);
        IntPtr activeWindow = ModelHelpers2.FindDialogWindowHandle();
        Rectangle? windowRectangle = HandleValidator.GetInstance().GetWindowBounds(activeWindow);
        // The window bounds must be available, because reading Value on an empty Rectangle? throws
        // InvalidOperationException.
        Rectangle rectangle = windowRectangle.Value;
        rectangle = FilterRectangle(rectangle);
        // Uses the trimmed size, so it matches the captured image. For example, width 1000, X 100,
        // height 800 and Y 50 trim to 884 by 710, a ratio of about 1.245.
        double aspectRatio = (double)rectangle.Width / (double)rectangle.Height;
        if (flag)
        {
            comment.ViewCamera = new AngleSettings(camera, (double?)aspectRatio, obj.FieldOfView);
        }
        else
        {
            comment.ViewCamera = new CircleGeometry(camera, (double?)aspectRatio, obj.ZoomFactor);
        }
        return true;
    }

    /// <summary>
    /// A missing aspect ratio becomes 1.0. For orthographic views a missing ViewToWorldScale
    /// becomes 0, because GetValueOrDefault() returns the default value of double.
    /// </summary>
    public static PlacedElement ToBoxCommentLocation(this BoxCommentLocationModel model)
    {
        if (model.CameraProjectionType == CameraProjectionType.Perspective)
        {
            Vector32 viewUp = model.UpVector;
            Vector32 viewPoint = model.ViewPoint;
            Vector32 cameraDirection = model.Direction;
            double? aspectRatio = model.AspectRatio;
            return new AngleSettings(viewUp, viewPoint, cameraDirection, (double?)aspectRatio.GetValueOrDefault(1.0), model.FieldOfView);
        }
        Vector32 viewUp2 = model.UpVector;
        Vector32 viewPoint2 = model.ViewPoint;
        Vector32 cameraDirection2 = model.Direction;
        double? aspectRatio2 = model.AspectRatio;
        double? arg2 = aspectRatio2.GetValueOrDefault(1.0);
        aspectRatio2 = model.ViewToWorldScale;
        return new CircleGeometry(viewUp2, viewPoint2, cameraDirection2, arg2, aspectRatio2.GetValueOrDefault());
    }

    public static CoordinateTriple ToCameraModel(Frame3d viewFrame)
    {
        // The negated AngleToNorth of the default base point is passed with each axis.
        BasePoint activeModelPoint = ModelHelpers2.DefaultBasePoint;
        // The frame's origin becomes the view point, its X axis the direction and its Y axis the
        // up vector.
        Vector32 viewPoint = ToModelPoint(viewFrame.GetOrigin());
        Vector32 direction = ToModelVector(viewFrame.GetAxisX(), -activeModelPoint.AngleToNorth);
        Vector32 cameraUp = ToModelVector(viewFrame.GetAxisY(), -activeModelPoint.AngleToNorth);
        return new CoordinateTriple(viewPoint, direction, cameraUp);
    }

    public static Frame3d ToCameraGeometry(CoordinateTriple camera)
    {
        // Reverses ToCameraModel: the view point goes back through UnitConverter into internal
        // units, and both vectors go through ToGeometryVector.
        Vector32 vector = UnitConverter.ToInternalPoint3D(camera.GetViewPoint());
        Point teklaPoint = new Point(vector.X, vector.Y, vector.Z);
        Vector teklaVector = ToGeometryVector(camera.GetDirection());
        Vector teklaVector2 = ToGeometryVector(camera.GetUpVector());
        return new Frame3d(teklaPoint, teklaVector, teklaVector2);
    }

    public static Vector32 ToModelPoint(Point point)
    {
        Vector32 metricPoint = UnitConverter.ToMetricPoint3D(GeometryExtensions.ToXyzPoint(point));
        // Swaps Y and Z and then negates the new Z. For example, a metric (1, 2, 3) becomes (1, 3,
        // -2).
        Vector32 result = metricPoint.XZY;
        result.Z *= -1.0;
        return result;
    }

    public static Vector ToGeometryVector(Vector32 vector)
    {
        // The inverse of the swap in ToModelPoint and ToModelVector: (1, 3, -2) maps back to (1,
        // 2, 3).
        return new Vector(vector.X, -vector.Z, vector.Y);
    }

    public static Vector32 ToModelVector(Vector vector, double angle)
    {
        Vector32 xyzVector = GeometryExtensions.ToXyzPoint(vector);
        Vector32 result = xyzVector.XZY;
        result.Z *= -1.0;
        // Uses the same axis swap as ToModelPoint but skips unit conversion, since only the
        // direction matters, and returns a unit-length vector.
        return result.Normalize();
    }

    /// <summary>
    /// Any failure, including missing window bounds, is logged as fatal and gives null. The
    /// Graphics objects are disposed in finally on every path.
    /// </summary>
    private static Bitmap FallbackViewImageFromGraphics(IntPtr intptr)
    {
        Bitmap bitmap = null;
        Graphics graphics = null;
        Graphics graphics2 = null;
        try
        {
            graphics2 = Graphics.FromHwnd(intptr);
            Rectangle? rectangle = HandleValidator.GetInstance().GetWindowBounds(intptr);
            if (!rectangle.HasValue)
            {
                throw new Exception("Window Dimensions Not Found");
            }
            Rectangle value = rectangle.Value;
            Size size = value.Size;
            int num = 32;
            // The bitmap is 110 pixels shorter than the window, and the copy starts 32 pixels in
            // from the window's left and top edges.
            bitmap = new Bitmap(size.Width, size.Height - 110, graphics2);
            graphics = Graphics.FromImage(bitmap);
            Graphics graphics3 = graphics;
            value = rectangle.Value;
            int x = value.X + num;
            value = rectangle.Value;
            graphics3.CopyFromScreen(x, value.Y + num, num, num, size);
            return bitmap;
        }
        catch (Exception ex)
        {
            Logger.LogFatal(ExceptionHelpers.GetFullExceptionMessage(ex), ex);
            return null;
        }
        finally
        {
            graphics?.Dispose();
            graphics2?.Dispose();
        }
    }

    /// <summary>
    /// The result always starts at (0, 0). Its width is Width - X - 16 and its height is Height - Y
    /// - 40; the 8 and 32 offsets match the source offsets used by the BitBlt capture.
    /// </summary>
    private static Rectangle FilterRectangle(Rectangle windowRect)
    {
        int width = windowRect.Width;
        int x = windowRect.X;
        int x2 = width - x - 8 - 8;
        int height = windowRect.Height;
        int y = windowRect.Y;
        int y2 = height - y - 32 - 8;
        return new Rectangle(0, 0, x2, y2);
    }

    /// <summary>
    /// Copies the trimmed client area into a compatible bitmap and then wraps it as a managed
    /// Image. Exceptions are logged as fatal and give null, which triggers the fallback capture.
    /// </summary>
    private static Image GetViewImageFromWindow(IntPtr intptr)
    {
        try
        {
            IntPtr windowDc = UserNative.GetWindowDC(intptr);
            IntPtr dc = GdiNative.CreateCompatibleDC(windowDc);
            Rectangle? rectangle = HandleValidator.GetInstance().GetWindowBounds(intptr);
            Rectangle rectangle2 = rectangle.Value;
            rectangle2 = FilterRectangle(rectangle2);
            int width = rectangle2.Width;
            int height = rectangle2.Height;
            IntPtr hgdiobj = GdiNative.CreateCompatibleBitmap(windowDc, width, height);
            IntPtr hgdiobj2 = GdiNative.SelectObject(dc, hgdiobj);
            // Reads from the source at (8, 32), skipping the same edges that FilterRectangle
            // subtracted.
            GdiNative.BitBlt(dc, 0, 0, width, height, windowDc, 8, 32, 13369376);
            // Puts the previous object back into the memory DC before that DC is deleted.
            GdiNative.SelectObject(dc, hgdiobj2);
            GdiNative.DeleteDC(dc);
            UserNative.ReleaseDC(intptr, windowDc);
            Image result = Image.FromHbitmap(hgdiobj);
            // The GDI bitmap is deleted only after Image.FromHbitmap has built the managed image
            // from it.
            GdiNative.DeleteObject(hgdiobj);
            return result;
        }
        catch (Exception ex)
        {
            Logger.LogFatal(ExceptionHelpers.GetFullExceptionMessage(ex), ex);
            return null;
        }
    }

    /// <summary>
    /// Returns false for a null view or a view with no clip planes. The list is created before the
    /// count check, so the builder holds an empty, non-null list in the second case.
    /// </summary>
    public static bool AttachClippingPlanes(this BoxCommentLocationBuilder comment, View view)
    {
        if ((object)view == null)
        {
            return false;
        }
        comment.ClippingPlanes = new List<BoxCommentLocationModelClippingPlane>();
        BasePoint activeModelPoint = ModelHelpers2.DefaultBasePoint;
        ClipPlaneCollection clipPlanes = view.GetClipPlanes();
        if (clipPlanes.Count <= 0)
        {
            return false;
        }
        foreach (ClipPlane item in clipPlanes)
        {
            BoxCommentLocationModelClippingPlane clippingPlane = new BoxCommentLocationModelClippingPlane();
            clippingPlane.Location = ToModelPoint(item.Location);
            // Each plane's normal is taken from the clip plane's UpVector and goes through the
            // same axis swap as camera vectors.
            clippingPlane.Direction = ToModelVector(item.UpVector, -activeModelPoint.AngleToNorth);
            comment.ClippingPlanes.Add(clippingPlane);
        }
        return true;
    }

    private static bool ComponentFilter(ModelObject mo)
    {
        // Objects whose GUID is empty are logged by identifier and rejected.
        if (mo.Identifier.GUID == Guid.Empty)
        {
            LoggingManager.LogError(((object)mo.Identifier).ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stores the Tekla identifier text as the authoring-tool ID and the GUID converted to its IFC
    /// form.
    /// </summary>
    public static BoxCommentLocationModelComponent CreateLocationComponent(this ModelObject modelObject)
    {
        return new BoxCommentLocationModelComponent
        {
            AuthoringToolID = ((object)modelObject.Identifier).ToString(),
            IfcGuid = modelObject.Identifier.GUID.ToIfcGUID()
        };
    }

    /// <summary>
    /// P/Invoke declarations for the GDI calls used by the BitBlt capture.
    /// </summary>
    private sealed class GdiNative
    {
        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleBitmap")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }

    /// <summary>
    /// P/Invoke declarations for getting and releasing a window's device context.
    /// </summary>
    private static class UserNative
    {
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        public static extern IntPtr GetWindowDC(IntPtr ptr);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern IntPtr ReleaseDC(IntPtr dc, IntPtr hdc);
    }
}
