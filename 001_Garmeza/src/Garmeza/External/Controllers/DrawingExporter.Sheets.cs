using System.IO;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;

/// <summary>
/// The sheet parts of DrawingExporter that both copies (this one and 002's BaseUpload.cs) call but neither holds:
/// printing the open sheet to a file, placing it in the model by its plan view, and the drawing's note.
/// </summary>
public sealed partial class DrawingExporter
{
    /// <summary>
    /// Prints the active drawing's sheet to <paramref name="fileName"/> in <paramref name="folder"/> as PDF with the printer
    /// settings of the copied template, and returns the file as a drawing part the size of the sheet, under the sheet's name;
    /// null when nothing was printed. (The notes go with the upload settings, CreateUploadSettings; the print is the same.)
    /// </summary>
    private static DrawingPartItem CreateDrawingPart(TemplateFile template, DrawingHandler driHandler, string folder, string fileName, ContainerView sheet, int? sheetIndex, string drawingName, out double? scale, bool includeNotes)
    {
        scale = null;
        Drawing drawing = driHandler.GetActiveDrawing();
        DPMPrinterAttributes printAttributes = new DPMPrinterAttributes
        {
            PrinterName = Path.GetFileNameWithoutExtension(template.TemplatePath),
            OutputType = DotPrintOutputType.PDF,
            OutputFileName = Path.Combine(folder, fileName),
            OpenFileWhenFinished = false
        };
        if (drawing == null || !driHandler.PrintDrawing(drawing, printAttributes) || !File.Exists(printAttributes.OutputFileName))
        {
            return null;
        }

        BoundingBox2 bounds = new BoundingBox2(Vector2D.Zero(), new Vector2D(sheet.Width, sheet.Height));
        DrawingPartItem drawingPart = new DrawingPartItem(fileName, drawingName, bounds, Vector3D.Zero(), new Vector3D(1d, 0d, 0d), new Vector3D(0d, 1d, 0d), null, null, drawingName, sheetIndex?.ToString());
        drawingPart.Code = drawingName;
        return drawingPart;
    }

    /// <summary>
    /// Places the printed sheet in the model by the first plan view on it that is aligned with the model's axes: the sheet's
    /// corner and axes in model metres (Y up, as the model export), the view's scale and the height of its plane.
    /// A sheet without such a view stays unplaced (its part has no view).
    /// </summary>
    private static void AlignDrawingPart(DrawingPartItem drawingPart, DrawingHandler driHandler, ContainerView sheet, BasePointSelector batchData)
    {
        DrawingObjectEnumerator views = sheet.GetViews();
        while (views.MoveNext())
        {
            View view = views.Current as View;
            if (view == null || !view.IsPlanarView() || !view.IsAxisAligned())
            {
                continue;
            }

            double viewScale = view.Attributes.Scale > 0d ? view.Attributes.Scale : 1d;
            CoordinateSystem display = view.DisplayCoordinateSystem;
            Vector axisX = display.AxisX.GetNormal();
            Vector axisY = display.AxisY.GetNormal();
            Point corner = new Point(
                display.Origin.X - (axisX.X * view.Origin.X + axisY.X * view.Origin.Y) * viewScale,
                display.Origin.Y - (axisX.Y * view.Origin.X + axisY.Y * view.Origin.Y) * viewScale,
                display.Origin.Z - (axisX.Z * view.Origin.X + axisY.Z * view.Origin.Y) * viewScale);
            drawingPart.drawingView = view;
            drawingPart.ScaleFactor = (int)viewScale;
            drawingPart.Origin = ToModelMetres(corner);
            drawingPart.AxisX = ToModelMetres(new Point(axisX.X * viewScale, axisX.Y * viewScale, axisX.Z * viewScale));
            drawingPart.AxisY = ToModelMetres(new Point(axisY.X * viewScale, axisY.Y * viewScale, axisY.Z * viewScale));
            drawingPart.Baseline = UnitConverter.ToInternalDistance(display.Origin.Z);
            return;
        }
    }

    private static Vector3D ToModelMetres(Point point)
    {
        return GeometryExtensions.ToPoint3d(UnitConverter.ToInternalPoint(point)).YZX;
    }

    /// <summary>The note that goes with the sheet: the drawing's title, or the title of its file on the page.</summary>
    private static string GetDrawingNote(Drawing drawing, WebFileRecord drawingInfo)
    {
        return string.IsNullOrWhiteSpace(drawing.Title1) ? drawingInfo.Title : drawing.Title1;
    }
}
