/*
 * Turns section marks, detail marks and view marks in a Tekla drawing into marker points on the
 * export writer, each pointing at the drawing the mark references. Each mark's five tags are read,
 * and the first tag key found in drawingsById gives the target drawing's GUID. That GUID must
 * match a sheet in basePointSettings.Scene.viewCoordinates before anything is added. Positions are
 * taken either into model space and then projected by writer.ToPlanPoint2, or converted through
 * DrawingCoordinateConverter, depending on writer.EnableGlobalNodePosition. A section mark adds
 * two markers, one per end; detail and view marks add one each.
 */
using Tekla.Structures.Drawing;
using Tekla.Structures.Drawing.Tools;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class MarkLabelExporter
{
    /// <summary>
    /// Supplies the sheet list that resolved GUIDs are matched against.
    /// </summary>
    private BasePointSettings basePointSettings;

    /// <summary>
    /// Decides the coordinate path through EnableGlobalNodePosition and collects every marker in
    /// its markers list.
    /// </summary>
    private readonly ExportWriter writer;

    /// <summary>
    /// Keyed by the tag text found on marks; a key missing here means the tag names no known
    /// drawing.
    /// </summary>
    private readonly IDictionary<string, Tekla.Structures.Drawing.Drawing> drawingsById;

    internal MarkLabelExporter(ExportWriter writer, IDictionary<string, Tekla.Structures.Drawing.Drawing> drawingsById, BasePointSettings basePointSettings)
    {
        this.writer = writer;
        this.drawingsById = drawingsById;
        this.basePointSettings = basePointSettings;
    }

    /// <summary>
    /// Written as the Link of every marker this class produces.
    /// </summary>
    private static readonly string DRAWING_VIEW_TYPE = StringPool.GetString(744482172);

    /// <summary>
    /// Exactly one branch runs, tried in the order section mark, detail mark, view; any other
    /// drawing object is ignored. A mark whose tags resolve to no drawing, or whose drawing has no
    /// matching sheet, adds nothing.
    /// </summary>
    internal void AddMarkLabels(DrawingObject drawingObject, View view, ContainerView parent)
    {
        SectionMark sectionMark = drawingObject as SectionMark;
        DetailMark detailMark = drawingObject as DetailMark;
        View markView = drawingObject as View;
        string key = null;
        // Built from the host view's display coordinate system so ToPlanPointFromModel can take
        // view-local mark points to global coordinates.
        TransformationPlane transformationPlane = new TransformationPlane(view.DisplayCoordinateSystem);
        if (sectionMark != null)
        {
            IList<ContainerElement> tags = GetListOfTags(sectionMark.Attributes.TagsAttributes);
            // FolderId and Reference are the tag codes passed through to GetTagKey to build each
            // tag's lookup key.
            key = FindDrawingGuid(tags, TagCode.FolderId, TagCode.Reference);
            if (key == null)
            {
                return;
            }
            Point2D leftPoint;
            Point2D rightPoint;
            // A non-null EnableGlobalNodePosition selects the model-space path; otherwise points
            // stay in drawing coordinates.
            if (writer.EnableGlobalNodePosition != null)
            {
                leftPoint = ToPlanPointFromModel(transformationPlane, sectionMark.LeftPoint);
                rightPoint = ToPlanPointFromModel(transformationPlane, sectionMark.RightPoint);
            }
            else
            {
                leftPoint = ToPlanPointFromView(view, parent, sectionMark.LeftPoint);
                rightPoint = ToPlanPointFromView(view, parent, sectionMark.RightPoint);
            }
            // First sheet whose native GUID string equals the key exactly, so both sides must use
            // the same GUID text format.
            SheetFileModel sheet = basePointSettings.Scene.viewCoordinates.FirstOrDefault((SheetFileModel candidate) => candidate.GetNativeGuid() == key);
            if (sheet == null)
            {
                return;
            }
            // Offsets are applied after conversion: the left end moves left by the left width
            // offset and down by the length offset. If both convert to 5, a left point at (100,
            // 50) becomes (95, 45).
            leftPoint.X -= UnitConverter.ToMetricLength(sectionMark.Attributes.LineWidthOffsetLeft);
            leftPoint.Y -= UnitConverter.ToMetricLength(sectionMark.Attributes.LineLengthOffset);
            // The writer's list is appended to directly, so markers build up across calls.
            List<ScaledDrawingItem.MarkerPoint> leftMarkers = writer.markers;
            ScaledDrawingItem.MarkerPoint leftMarker = new ScaledDrawingItem.MarkerPoint();
            // Style carries the target drawing GUID and Text the sheet's external drawing id.
            leftMarker.Style = key;
            leftMarker.Text = sheet.DrawingExternalId;
            leftMarker.Link = DRAWING_VIEW_TYPE;
            leftMarker.PositionX = leftPoint.X;
            leftMarker.PositionY = leftPoint.Y;
            leftMarkers.Add(leftMarker);
            // The right end moves right by its own width offset and down by the same length offset
            // as the left end.
            rightPoint.X += UnitConverter.ToMetricLength(sectionMark.Attributes.LineWidthOffsetRight);
            rightPoint.Y -= UnitConverter.ToMetricLength(sectionMark.Attributes.LineLengthOffset);
            List<ScaledDrawingItem.MarkerPoint> rightMarkers = writer.markers;
            ScaledDrawingItem.MarkerPoint rightMarker = new ScaledDrawingItem.MarkerPoint();
            rightMarker.Style = key;
            rightMarker.Text = sheet.DrawingExternalId;
            rightMarker.Link = DRAWING_VIEW_TYPE;
            rightMarker.PositionX = rightPoint.X;
            rightMarker.PositionY = rightPoint.Y;
            rightMarkers.Add(rightMarker);
            return;
        }
        if (detailMark != null)
        {
            IList<ContainerElement> tags = GetListOfTags(detailMark.Attributes.TagsAttributes);
            key = FindDrawingGuid(tags, TagCode.FolderId, TagCode.Reference);
            if (key == null)
            {
                return;
            }
            Point2D labelPoint;
            if (writer.EnableGlobalNodePosition != null)
            {
                // A detail mark is anchored only at its label point.
                labelPoint = ToPlanPointFromModel(transformationPlane, detailMark.LabelPoint);
            }
            else
            {
                labelPoint = ToPlanPointFromView(view, parent, detailMark.LabelPoint);
            }
            SheetFileModel sheet = basePointSettings.Scene.viewCoordinates.FirstOrDefault((SheetFileModel candidate) => candidate.GetNativeGuid() == key);
            if (sheet == null)
            {
                return;
            }
            List<ScaledDrawingItem.MarkerPoint> markers = writer.markers;
            ScaledDrawingItem.MarkerPoint marker = new ScaledDrawingItem.MarkerPoint();
            marker.Style = key;
            marker.Text = sheet.DrawingExternalId;
            marker.Link = DRAWING_VIEW_TYPE;
            marker.PositionX = labelPoint.X;
            marker.PositionY = labelPoint.Y;
            markers.Add(marker);
            return;
        }
        if (markView == null)
        {
            return;
        }
        IList<ContainerElement> viewTags = GetListOfTags(markView.Attributes.TagsAttributes);
        key = FindDrawingGuid(viewTags, TagCode.FolderId, TagCode.Reference);
        if (key == null)
        {
            return;
        }
        // A view mark has no single anchor point here, so the marker sits at the average centre of
        // its tags.
        Point globalPoint = GetTagsCenter(viewTags);
        Point2D viewPoint;
        if (writer.EnableGlobalNodePosition != null)
        {
            viewPoint = ToPlanPointFromModel(transformationPlane, globalPoint);
        }
        else
        {
            viewPoint = ToPlanPointFromView(view, parent, globalPoint);
        }
        SheetFileModel viewSheet = basePointSettings.Scene.viewCoordinates.FirstOrDefault((SheetFileModel candidate) => candidate.GetNativeGuid() == key);
        if (viewSheet == null)
        {
            return;
        }
        List<ScaledDrawingItem.MarkerPoint> viewMarkers = writer.markers;
        ScaledDrawingItem.MarkerPoint viewMarker = new ScaledDrawingItem.MarkerPoint();
        viewMarker.Style = key;
        viewMarker.Text = viewSheet.DrawingExternalId;
        viewMarker.Link = DRAWING_VIEW_TYPE;
        viewMarker.PositionX = viewPoint.X;
        viewMarker.PositionY = viewPoint.Y;
        viewMarkers.Add(viewMarker);
    }

    /// <summary>
    /// Sums the centres of each tag frame's axis-aligned bounding box and divides by the count:
    /// centres (0,0,0) and (4,2,0) give (2,1,0).
    /// </summary>
    private static Point GetTagsCenter(IList<ContainerElement> elements)
    {
        List<Point> list = new List<Point>();
        Point point = new Point();
        foreach (ContainerElement containerElement in elements)
        {
            Point position = containerElement.Frame.GetAxisAlignedBoundingBox().GetCenterPoint();
            list.Add(position);
            point += position;
        }
        return GeometryExtensions.DividedBy(point, list.Count);
    }

    /// <summary>
    /// Two passes: first the non-null keys from GetTagKey in tag order, then the GUID of the first
    /// key present in drawingsById. Returns null when no key resolves, which makes AddMarkLabels
    /// skip the mark.
    /// </summary>
    private string FindDrawingGuid(IList<ContainerElement> elements, params TagCode[] codes)
    {
        ContainerElement element = null;
        List<string> list = new List<string>();
        foreach (ContainerElement current in elements)
        {
            element = current;
            string text = GetTagKey(element, codes);
            if (text == null)
            {
                continue;
            }
            list.Add(text);
        }
        string result = null;
        foreach (string candidateKey in list)
        {
            Tekla.Structures.Drawing.Drawing value;
            if (drawingsById.ContainsKey(candidateKey) && drawingsById.TryGetValue(candidateKey, out value))
            {
                // The GUID comes from the drawing's database identifier and is compared as text
                // against GetNativeGuid in AddMarkLabels.
                result = Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier(value).GUID.ToString();
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the contents of tags A1 to A5, in that order, for section, detail and view mark tag
    /// attributes, and null for any other attribute type.
    /// </summary>
    private static IList<ContainerElement> GetListOfTags(GenericAttributesBase genericAttributesBase)
    {
        SectionMarkBase.SectionMarkTagsAttributes sectionMarkTagsAttributes = genericAttributesBase as SectionMarkBase.SectionMarkTagsAttributes;
        DetailMarkTagsAttributes detailMarkTagsAttributes = genericAttributesBase as DetailMarkTagsAttributes;
        View.ViewMarkTagsAttributes viewMarkTagsAttributes = genericAttributesBase as View.ViewMarkTagsAttributes;
        if (sectionMarkTagsAttributes != null)
        {
            return new List<ContainerElement>
            {
                sectionMarkTagsAttributes.TagA1.TagContent,
                sectionMarkTagsAttributes.TagA2.TagContent,
                sectionMarkTagsAttributes.TagA3.TagContent,
                sectionMarkTagsAttributes.TagA4.TagContent,
                sectionMarkTagsAttributes.TagA5.TagContent
            };
        }
        if (detailMarkTagsAttributes != null)
        {
            return new List<ContainerElement>
            {
                detailMarkTagsAttributes.TagA1.TagContent,
                detailMarkTagsAttributes.TagA2.TagContent,
                detailMarkTagsAttributes.TagA3.TagContent,
                detailMarkTagsAttributes.TagA4.TagContent,
                detailMarkTagsAttributes.TagA5.TagContent
            };
        }
        if (viewMarkTagsAttributes != null)
        {
            return new List<ContainerElement>
            {
                viewMarkTagsAttributes.TagA1.TagContent,
                viewMarkTagsAttributes.TagA2.TagContent,
                viewMarkTagsAttributes.TagA3.TagContent,
                viewMarkTagsAttributes.TagA4.TagContent,
                viewMarkTagsAttributes.TagA5.TagContent
            };
        }
        return null;
    }

    /// <summary>
    /// Maps a view-local point to global model coordinates and unitizes it before handing the 3D
    /// point to writer.ToPlanPoint2 for the plan projection.
    /// </summary>
    private Point2D ToPlanPointFromModel(TransformationPlane transformationPlane, Point point)
    {
        Point drawingPoint = GeometryExtensions.Unitize(transformationPlane.TransformationMatrixToGlobal.Transform(point));
        return writer.ToPlanPoint2(new Vector32(drawingPoint.X, drawingPoint.Y, drawingPoint.Z));
    }

    /// <summary>
    /// Converts from the view into its container view's coordinates, unitizes, and drops Z.
    /// </summary>
    private static Point2D ToPlanPointFromView(View view, ContainerView containerView, Point point)
    {
        Point converted = GeometryExtensions.Unitize(DrawingCoordinateConverter.Convert(view, containerView, point));
        return new Point2D(converted.X, converted.Y);
    }
}
