/*
 * Turns drawing marks that point to other drawings into link data points on a drawing part. For a
 * section mark, detail mark or view, PlaceMark reads the five tag contents and collects their
 * keys. The first key found in drawingsByKey yields a drawing GUID, which is matched against the
 * file records of the base point selector's discipline set. Mark positions are projected into part
 * coordinates when the part has a drawing view, and otherwise converted into container-view
 * coordinates. Each match appends data points that carry the GUID, the file's external drawing id
 * and a shared link resource.
 */
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Drawing;
using Tekla.Structures.Drawing.Tools;
using Tekla.Structures.Geometry3d;

internal sealed partial class SectionMarkPlacer
{
    private BasePointSelector basePointSelector;
    private readonly DrawingPartItem drawingPart;
    private readonly IDictionary<string, Drawing> drawingsByKey;

    internal SectionMarkPlacer(DrawingPartItem drawingPart, IDictionary<string, Drawing> drawingsByKey, BasePointSelector basePointSelector)
    {
        this.drawingPart = drawingPart;
        this.drawingsByKey = drawingsByKey;
        this.basePointSelector = basePointSelector;
    }

    /// <summary>
    /// Link resource written into every data point this class adds. It is looked up once for the
    /// type.
    /// </summary>
    private static readonly string MarkHref = ResourceStrings.LookupString(-337301922);

    internal void PlaceMark(DrawingObject drawingObject, View view, ContainerView containerView)
    {
        string identifier = null;
        // Built from the view's display coordinate system. ToPartPoint uses it to map view-local
        // points into global coordinates.
        var plane = new Tekla.Structures.Model.TransformationPlane(view.DisplayCoordinateSystem);
        IList<ContainerElement> elements;

        // Types are tried in order: section mark, detail mark, then view. Each branch returns, so
        // an object matching none of them adds nothing.
        var sectionMark = drawingObject as SectionMark;
        if (sectionMark != null)
        {
            elements = GetTagElements(sectionMark.Attributes.TagsAttributes);
            identifier = FindDrawingGuid(elements, new[] { MarkTagKind.DrawingName, MarkTagKind.DrawingTitle });
            // Without a GUID the mark links to no known drawing, so it is skipped before any
            // coordinate work.
            if (identifier == null)
            {
                return;
            }

            Vector2D left, right;
            // drawingView decides the target coordinate space: part projection when it is set,
            // container-view coordinates otherwise. The detail and view branches repeat the same
            // rule.
            if (drawingPart.drawingView != null)
            {
                left = ToPartPoint(plane, sectionMark.LeftPoint);
                right = ToPartPoint(plane, sectionMark.RightPoint);
            }
            else
            {
                left = ToContainerPoint(view, containerView, sectionMark.LeftPoint);
                right = ToContainerPoint(view, containerView, sectionMark.RightPoint);
            }

            // Takes the first record whose file id equals the GUID string. A drawing with no
            // record is skipped, even though its points are already converted.
            WebFileRecord sectionFile = basePointSelector.DisciplineSet.Entries.FirstOrDefault(f => f.GetFileId() == identifier);
            if (sectionFile == null)
            {
                return;
            }

            // The two ends are pushed apart: left X moves down by the left width offset and right
            // X moves up by the right one, while both Y values drop by the length offset. For
            // example, left X 100 with a converted offset of 5 becomes 95, and right X 300 with 5
            // becomes 305.
            left.X -= UnitConverter.ToInternalDistance(sectionMark.Attributes.LineWidthOffsetLeft);
            left.Y -= UnitConverter.ToInternalDistance(sectionMark.Attributes.LineLengthOffset);
            // Offset and Size carry the point's X and Y, not an extent. A section mark therefore
            // adds two data points, one per end.
            drawingPart.DataPoints.Add(new GraphicElement.DataPoint { Fill = identifier, Note = sectionFile.DrawingExternalId, Href = MarkHref, Offset = left.X, Size = left.Y });

            right.X += UnitConverter.ToInternalDistance(sectionMark.Attributes.LineWidthOffsetRight);
            right.Y -= UnitConverter.ToInternalDistance(sectionMark.Attributes.LineLengthOffset);
            drawingPart.DataPoints.Add(new GraphicElement.DataPoint { Fill = identifier, Note = sectionFile.DrawingExternalId, Href = MarkHref, Offset = right.X, Size = right.Y });
            return;
        }

        var detailMark = drawingObject as DetailMark;
        if (detailMark != null)
        {
            elements = GetTagElements(detailMark.Attributes.TagsAttributes);
            identifier = FindDrawingGuid(elements, new[] { MarkTagKind.DrawingName, MarkTagKind.DrawingTitle });
            if (identifier == null)
            {
                return;
            }

            Vector2D label;
            if (drawingPart.drawingView != null)
            {
                // A detail mark contributes only its label point, so it adds a single data point.
                label = ToPartPoint(plane, detailMark.LabelPoint);
            }
            else
            {
                label = ToContainerPoint(view, containerView, detailMark.LabelPoint);
            }

            WebFileRecord detailFile = basePointSelector.DisciplineSet.Entries.FirstOrDefault(f => f.GetFileId() == identifier);
            if (detailFile == null)
            {
                return;
            }

            drawingPart.DataPoints.Add(new GraphicElement.DataPoint { Fill = identifier, Note = detailFile.DrawingExternalId, Href = MarkHref, Offset = label.X, Size = label.Y });
            return;
        }

        // Reached only by objects that are neither section nor detail marks. Only views continue
        // past this check.
        var viewMark = drawingObject as View;
        if (viewMark == null)
        {
            return;
        }

        elements = GetTagElements(viewMark.Attributes.TagsAttributes);
        identifier = FindDrawingGuid(elements, new[] { MarkTagKind.DrawingName, MarkTagKind.DrawingTitle });
        // Same skip rule as the other branches, written as a guard around the work instead of an
        // early return.
        if (identifier != null)
        {
            // A view offers no single anchor here, so its position is the mean of its tag frame
            // centers.
            Point center = GetCenter(elements);
            Vector2D position;
            if (drawingPart.drawingView != null)
            {
                position = ToPartPoint(plane, center);
            }
            else
            {
                position = ToContainerPoint(view, containerView, center);
            }

            WebFileRecord viewFile = basePointSelector.DisciplineSet.Entries.FirstOrDefault(f => f.GetFileId() == identifier);
            if (viewFile == null)
            {
                return;
            }

            drawingPart.DataPoints.Add(new GraphicElement.DataPoint { Fill = identifier, Note = viewFile.DrawingExternalId, Href = MarkHref, Offset = position.X, Size = position.Y });
        }
    }

    /// <summary>
    /// Averages the centers of the elements' axis-aligned bounding boxes. For example, centers
    /// (0,0), (10,0) and (20,6) sum to (30,6), and dividing by 3 gives (10,2).
    /// </summary>
    private static Point GetCenter(IList<ContainerElement> elements)
    {
        var centers = new List<Point>();
        var sum = new Point();
        foreach (ContainerElement element in elements)
        {
            Point center = element.Frame.GetAxisAlignedBoundingBox().GetCenterPoint();
            centers.Add(center);
            sum += center;
        }

        return GeometryExtensions.DivideBy(sum, centers.Count);
    }

    /// <summary>
    /// Keys are collected first, in tag order A1 to A5, skipping tags that give no key. The first
    /// key present in drawingsByKey supplies the GUID. Returns null when no key matches.
    /// </summary>
    private string FindDrawingGuid(IList<ContainerElement> elements, MarkTagKind[] kinds)
    {
        var keys = new List<string>();
        foreach (ContainerElement element in elements)
        {
            string key = GetTagKey(element, kinds);
            if (key == null)
            {
                continue;
            }

            keys.Add(key);
        }

        string guid = null;
        foreach (string key in keys)
        {
            Drawing drawing;
            if (drawingsByKey.ContainsKey(key) && drawingsByKey.TryGetValue(key, out drawing))
            {
                // Guid.ToString gives the lowercase hyphenated form. The callers compare this
                // string with GetFileId, so both must use the same format to match.
                guid = Tekla.Structures.DrawingInternal.DatabaseObjectExtensions.GetIdentifier(drawing).GUID.ToString();
                break;
            }
        }

        return guid;
    }

    /// <summary>
    /// Returns the five tag contents A1 to A5, in order, for section, detail and view tag
    /// attributes. Returns null for any other attribute type.
    /// </summary>
    private static IList<ContainerElement> GetTagElements(GenericAttributesBase attributes)
    {
        var sectionTags = attributes as SectionMarkBase.SectionMarkTagsAttributes;
        if (sectionTags != null)
        {
            return new List<ContainerElement> { sectionTags.TagA1.TagContent, sectionTags.TagA2.TagContent, sectionTags.TagA3.TagContent, sectionTags.TagA4.TagContent, sectionTags.TagA5.TagContent };
        }

        var detailTags = attributes as DetailMarkTagsAttributes;
        if (detailTags != null)
        {
            return new List<ContainerElement> { detailTags.TagA1.TagContent, detailTags.TagA2.TagContent, detailTags.TagA3.TagContent, detailTags.TagA4.TagContent, detailTags.TagA5.TagContent };
        }

        var viewTags = attributes as View.ViewMarkTagsAttributes;
        if (viewTags != null)
        {
            return new List<ContainerElement> { viewTags.TagA1.TagContent, viewTags.TagA2.TagContent, viewTags.TagA3.TagContent, viewTags.TagA4.TagContent, viewTags.TagA5.TagContent };
        }

        return null;
    }

    /// <summary>
    /// Maps the view-local point to global coordinates, then lets the drawing part project that 3D
    /// point to 2D.
    /// </summary>
    private Vector2D ToPartPoint(Tekla.Structures.Model.TransformationPlane plane, Point point)
    {
        Point global = GeometryExtensions.ToVector(plane.TransformationMatrixToGlobal.Transform(point));
        return drawingPart.ProjectPoint2(new Vector3D(global.X, global.Y, global.Z));
    }

    /// <summary>
    /// Converts a point from the view into container-view coordinates and drops its Z value.
    /// </summary>
    private static Vector2D ToContainerPoint(View view, ContainerView containerView, Point point)
    {
        Point converted = GeometryExtensions.ToVector(DrawingCoordinateConverter.Convert(view, containerView, point));
        return new Vector2D(converted.X, converted.Y);
    }
}
