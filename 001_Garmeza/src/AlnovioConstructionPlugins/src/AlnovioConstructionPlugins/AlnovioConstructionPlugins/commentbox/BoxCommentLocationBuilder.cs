/*
 * Gathers the location data for a box comment from the running model view: a screenshot of the
 * top-level window, stored as bytes and as a base64 data URI, plus the active view's camera, its
 * clipping planes and component references for model objects. Points and directions pass through
 * ToModelPoint and ToModelDirection, which swap Y and Z and negate the new Z, so the camera and
 * the clipping planes share one convention. ToVector undoes that swap. BuildCameraModel works in
 * the other direction and rebuilds a camera shape from a stored location model. All members are
 * static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Calbedex.Plugins.Core.Comments.Models;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;

internal static class BoxCommentLocationBuilder
{
    public static bool AttachLocationImage(this BoxCommentLocationBuilder2 boxCommentLocationModel)
    {
        nint desktopWindow = BasePointHelper.GetTopLevelHandle();
        Logger.LogTrace("Desktop hwnd=0x" + HandleValidator.GetInstance().FormatHandle(desktopWindow), null);
        // CaptureWindow logs and returns null on failure, which triggers the screen-copy fallback
        // on the same handle. If both fail, Data is null and the data URI holds only its prefix,
        // because concatenating a null string adds nothing.
        Image image = CaptureWindow(desktopWindow) ?? CaptureScreen(desktopWindow);
        ImageConverter imageConverter = new ImageConverter();
        byte[] imageBytes = (image != null) ? imageConverter.ConvertTo(image, typeof(byte[])) as byte[] : null;
        // Disposed right after conversion, since the byte array does not depend on the image.
        image?.Dispose();
        string arg = ((imageBytes != null) ? Convert.ToBase64String(imageBytes) : null);
        string text = "data:image/png;base64,";
        string fullFilePath = text + arg;
        PostLocationImage locationImage = new PostLocationImage
        {
            Data = imageBytes,
            FileName = "screenshot.jpg",
            Type = Calbedex.Plugins.Core.RPC.LocationImageTypeEnum.Location3D
        };
        boxCommentLocationModel.Snapshot = locationImage;
        boxCommentLocationModel.SnapshotCachePath = fullFilePath;
        // Reports success even when no image could be captured.
        return true;
    }

    public static bool ApplyViewCamera(this BoxCommentLocationBuilder2 boxCommentLocationModel, View view)
    {
        if (view == null)
        {
            return false;
        }
        bool isPerspective = view.IsPerspectiveViewProjection();
        ViewCamera viewCamera = new ViewCamera();
        viewCamera.View = view;
        // Select fills the camera from the assigned view, so View must be set first, and Location,
        // DirectionVector and UpVector are read only after this call.
        viewCamera.Select();
        Point location = viewCamera.Location;
        Vector directionVector = viewCamera.DirectionVector;
        Vector upVector = viewCamera.UpVector;
        WorkPlane workPlane = new WorkPlane(location, directionVector, upVector);
        CoordinateBasis cameraLocationModel = ToLocalCamera(workPlane);
        nint hwnd = BasePointHelper.GetTopLevelHandle();
        Rectangle? rectangle = HandleValidator.GetInstance().GetWindowBounds(hwnd);
        // Value throws InvalidOperationException when no bounds are found for the window.
        Rectangle rectangle2 = rectangle.Value;
        rectangle2 = GetClientArea(rectangle2);
        // Worked example: bounds at (0,0) sized 1920x1080 give a 1904x1040 client area and a ratio
        // of about 1.83.
        double aspectRatio = rectangle2.Width / (double)rectangle2.Height;
        // Perspective views store the field of view and other views store the zoom factor,
        // matching the two branches of BuildCameraModel.
        if (isPerspective)
        {
            boxCommentLocationModel.Camera = new CircleGeometry(cameraLocationModel, aspectRatio, viewCamera.FieldOfView);
        }
        else
        {
            boxCommentLocationModel.Camera = new OrthographicCamera(cameraLocationModel, aspectRatio, viewCamera.ZoomFactor);
        }
        return true;
    }

    public static ShapeBase BuildCameraModel(this Calbedex.Plugins.Core.Comments.Models.BoxCommentLocationModel boxCommentLocationModel)
    {
        ShapeBase camera;
        // A missing AspectRatio falls back to 1.0, and a missing ViewToWorldScale falls back to
        // its type's default.
        if (boxCommentLocationModel.CameraProjectionType == Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum.Perspective)
        {
            camera = new CircleGeometry(boxCommentLocationModel.UpVector, boxCommentLocationModel.ViewPoint, boxCommentLocationModel.Direction, boxCommentLocationModel.AspectRatio.GetValueOrDefault(1.0), boxCommentLocationModel.FieldOfView);
        }
        else
        {
            camera = new OrthographicCamera(boxCommentLocationModel.UpVector, boxCommentLocationModel.ViewPoint, boxCommentLocationModel.Direction, boxCommentLocationModel.AspectRatio.GetValueOrDefault(1.0), boxCommentLocationModel.ViewToWorldScale.GetValueOrDefault());
        }
        return camera;
    }

    public static CoordinateBasis ToLocalCamera(WorkPlane workPlane)
    {
        BasePoint oModelOrigin = BasePointHelper.DefaultBasePoint;
        // The position goes through unit conversion and the axis swap, while the two axes go only
        // through the swap and normalisation.
        Vector3D cameraPosition = ToModelPoint(workPlane.GetOrigin());
        Vector3D cameraUp = ToModelDirection(workPlane.GetAxisX(), 0.0 - oModelOrigin.AngleToNorth);
        Vector3D cameraDir = ToModelDirection(workPlane.GetAxisY(), 0.0 - oModelOrigin.AngleToNorth);
        return new CoordinateBasis(cameraPosition, cameraUp, cameraDir);
    }

    public static WorkPlane ToViewCamera(CoordinateBasis cameraLocationModel)
    {
        // Reads the basis's X axis as the position, in display units, and its Y and Z axes as
        // direction vectors.
        Vector3D position = UnitConverter.ToDisplayCoordinate(cameraLocationModel.GetXAxis());
        Point p = new Point(position.X, position.Y, position.Z);
        Vector v2 = ToVector(cameraLocationModel.GetYAxis());
        Vector v3 = ToVector(cameraLocationModel.GetZAxis());
        return new WorkPlane(p, v2, v3);
    }

    public static Vector3D ToModelPoint(Point point)
    {
        // Example: the internal point (1,2,3) becomes (1,3,-2), because XZY swaps it to (1,3,2)
        // and then Z is negated.
        Vector3D internalPoint = UnitConverter.ToInternalCoordinate(GeometryExtensions.ToPoint3d(point));
        Vector3D v2 = internalPoint.XZY;
        v2.Z *= -1.0;
        return v2;
    }

    public static Vector ToVector(Vector3D vector)
    {
        // Reverses the swap in ToModelDirection, so (1,3,-2) returns to (1,2,3).
        return new Vector(vector.X, 0.0 - vector.Z, vector.Y);
    }

    public static Vector3D ToModelDirection(Vector vector, double angle)
    {
        Vector3D direction = GeometryExtensions.ToPoint3d(vector);
        Vector3D v2 = direction.XZY;
        v2.Z *= -1.0;
        // Normalised, so only the direction is kept and the length is lost.
        return v2.Normalize();
    }

    private static Bitmap CaptureScreen(nint hwnd)
    {
        Bitmap result = null;
        Graphics graphics = null;
        Graphics graphics2 = null;
        try
        {
            graphics2 = Graphics.FromHwnd(hwnd);
            Rectangle? rectangle = HandleValidator.GetInstance().GetWindowBounds(hwnd);
            if (!rectangle.HasValue)
            {
                throw new Exception("Window not found, hwnd=0x");
            }
            Rectangle value = rectangle.Value;
            Size size = value.Size;
            // Example: a 1920x1080 window at (100,50) gives a 1920x970 bitmap, and pixels are
            // copied from screen point (132,82) to bitmap point (32,32).
            result = new Bitmap(size.Width, size.Height - 110, graphics2);
            graphics = Graphics.FromImage(result);
            int offset = 32;
            Graphics graphics3 = graphics;
            value = rectangle.Value;
            int x = value.X + offset;
            value = rectangle.Value;
            graphics3.CopyFromScreen(x, value.Y + offset, offset, offset, size);
            return result;
        }
        catch (Exception ex)
        {
            Logger.LogError(ExceptionExtensions.ToLogString(ex), ex);
            return null;
        }
        finally
        {
            // Both Graphics objects are released on every path. The bitmap itself goes to the
            // caller, which disposes it after conversion.
            graphics?.Dispose();
            graphics2?.Dispose();
        }
    }

    private static Rectangle GetClientArea(Rectangle source)
    {
        // Example: (0,0,1920,1080) becomes (0,0,1904,1040). A nonzero X or Y shrinks the result by
        // that same amount.
        int width = source.Width - source.X - 8 - 8;
        int height = source.Height - source.Y - 32 - 8;
        return new Rectangle(0, 0, width, height);
    }

    private static Image CaptureWindow(nint hwnd)
    {
        nint windowDc = default(nint);
        nint memoryDc = default(nint);
        Rectangle? rectangle = default(Rectangle?);
        try
        {
            windowDc = UserNative.GetWindowDC(hwnd);
            memoryDc = GdiNative.CreateCompatibleDC(windowDc);
            rectangle = HandleValidator.GetInstance().GetWindowBounds(hwnd);
            Rectangle source = rectangle.Value;
            source = GetClientArea(source);
            int width = source.Width;
            int height = source.Height;
            nint bitmap = GdiNative.CreateCompatibleBitmap(windowDc, width, height);
            nint previous = GdiNative.SelectObject(memoryDc, bitmap);
            // Copies width x height pixels from window offset (8,32) into the memory bitmap, the
            // same margins that GetClientArea subtracts.
            GdiNative.BitBlt(memoryDc, 0, 0, width, height, windowDc, 8, 32, 13369376);
            // The previous object is selected again before DeleteDC, so the memory DC no longer
            // holds the bitmap.
            GdiNative.SelectObject(memoryDc, previous);
            GdiNative.DeleteDC(memoryDc);
            UserNative.ReleaseDC(hwnd, windowDc);
            // FromHbitmap makes a GDI+ copy, so the GDI bitmap can be deleted right after this
            // call.
            Image image = Image.FromHbitmap(bitmap);
            GdiNative.DeleteObject(bitmap);
            return image;
        }
        catch (Exception ex)
        {
            Logger.LogError(ExceptionExtensions.ToLogString(ex), ex);
            return null;
        }
    }

    public static bool ApplyClipPlanes(this BoxCommentLocationBuilder2 boxCommentLocationModel, View view)
    {
        if (view == null)
        {
            return false;
        }
        // The list is reset before the count check, so a view without clip planes returns false
        // with an empty list. A null view leaves any earlier list in place.
        boxCommentLocationModel.ClippingPlanes = new List<BoxCommentLocationModelClippingPlane>();
        BasePoint basePoint = BasePointHelper.DefaultBasePoint;
        ClipPlaneCollection clipPlanes = view.GetClipPlanes();
        if (clipPlanes.Count <= 0)
        {
            return false;
        }
        foreach (ClipPlane item in clipPlanes)
        {
            BoxCommentLocationModelClippingPlane boxCommentLocationModelClippingPlane = new BoxCommentLocationModelClippingPlane();
            boxCommentLocationModelClippingPlane.Location = ToModelPoint(item.Location);
            // Each plane is stored as a point and its up vector, converted the same way as the
            // camera.
            boxCommentLocationModelClippingPlane.Direction = ToModelDirection(item.UpVector, 0.0 - basePoint.AngleToNorth);
            boxCommentLocationModel.ClippingPlanes.Add(boxCommentLocationModelClippingPlane);
        }
        return true;
    }

    private static bool HasValidGuid(ModelObject modelObject)
    {
        // For an empty GUID, the identifier text goes to ErrorHandling.ThrowIfUserCancels, and if
        // that call returns, the check fails.
        if (modelObject.Identifier.GUID == Guid.Empty)
        {
            ErrorHandling.ThrowIfUserCancels(modelObject.Identifier.ToString());
            return false;
        }
        return true;
    }

    public static BoxCommentLocationModelComponent ToComponent(this ModelObject modelObject)
    {
        // AuthoringToolID keeps the identifier text and IfcGuid holds the GUID in ShortGuid's
        // short form. No empty-GUID check is made here.
        return new BoxCommentLocationModelComponent
        {
            AuthoringToolID = modelObject.Identifier.ToString(),
            IfcGuid = ShortGuid.ToShortString(modelObject.Identifier.GUID)
        };
    }
}
