/*
 * Helpers for Tekla drawings, views and the model. They read sheet numbers, derive repeatable
 * Guids from text, and test how a view is oriented. They also write base points as Level XML
 * elements, with a project rotation and offset, and estimate a model center from part bounding
 * boxes. GetModelCenter relies on Midpoint and GetPartsFilter.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

/// <summary>
/// Pairs a vector label with an optional value. ToString prints them as "label / value".
/// </summary>
internal struct TaggedValue
{
    public Vector3 Label;

    public object Value;

    public TaggedValue(Vector3 label, object value = null)
    {
        this.Label = label;
        this.Value = value;
    }

    public override string ToString()
    {
        const string format = "{0} / {1}";

        return string.Format(format, this.Label, this.Value);
    }
}

public static class TeklaHelpers
{
    /// <summary>
    /// Gets Sheet number based on view type.
    /// </summary>
    /// <param name="drawing">The drawing.</param>
    /// <returns>Sheet number.</returns>
    public static string GetSheetNumber(Tekla.Structures.Drawing.Drawing drawing)
    {
        // Only assembly, single-part and cast-unit drawings have a sheet number here; any other
        // drawing gives null.
        if (drawing is AssemblyDrawing mDrawing)
        {
            return mDrawing.SheetNumber.ToString();
        }

        if (drawing is SinglePartDrawing sDrawing)
        {
            return sDrawing.SheetNumber.ToString();
        }

        if (drawing is CastUnitDrawing cDrawing)
        {
            return cDrawing.SheetNumber.ToString();
        }

        return null;
    }

    /// <summary>
    /// Creates a deterministic identifier from the given text.
    /// </summary>
    /// <param name="value">Sheet number.</param>
    /// <param name="uniqueId">The unique identifier for the drawing</param>
    /// <returns>Hash Id.</returns>
    public static Guid CreateGuidFromText(string value, string uniqueId)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            // The two strings are joined before hashing, so ("12", "3") and ("1", "23") give the
            // same Guid. The 16-byte MD5 hash fills the Guid exactly.
            var inputValue = value + uniqueId;
            var hashedBytes = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputValue));

            return new Guid(hashedBytes);
        }
    }

    /// <summary>
    /// Gets the middle point.
    /// </summary>
    /// <param name="point1">Point 1.</param>
    /// <param name="point2">Point 2.</param>
    /// <returns>Combined point.</returns>
    public static Point Midpoint(Point point1, Point point2)
    {
        // Adding half the difference gives each coordinate's average: (0,0,0) and (10,4,2) give
        // (5,2,1).
        var x = point1.X + ((point2.X - point1.X) / 2);
        var y = point1.Y + ((point2.Y - point1.Y) / 2);
        var z = point1.Z + ((point2.Z - point1.Z) / 2);

        return new Point(x, y, z);
    }

    public static bool IsPlanarView(this Tekla.Structures.Drawing.View view)
    {
        if (view == null)
        {
            return false;
        }

        // True only for bottom, top and 3D view types whose view Y axis has a Z component of
        // exactly zero.
        var viewType = (view.ViewType == Tekla.Structures.Drawing.View.ViewTypes.BottomView
                || view.ViewType == Tekla.Structures.Drawing.View.ViewTypes.TopView
                || view.ViewType == Tekla.Structures.Drawing.View.ViewTypes._3DView);
        var is23DView = viewType && view.ViewCoordinateSystem.AxisY.Z == 0;

        return is23DView;
    }

    public static bool IsAxisAligned(this Tekla.Structures.Drawing.View view)
    {
        // An axis is counted as oblique only when all three components exceed 0.001. For example,
        // Y (0,0.6,0.8) passes and Y (0.5,0.5,0.7) fails.
        var displAxisX = (Math.Abs(view.DisplayCoordinateSystem.AxisX.X) > 0.001 ? 1 : 0)
            + (Math.Abs(view.DisplayCoordinateSystem.AxisX.Y) > 0.001 ? 1 : 0)
            + (Math.Abs(view.DisplayCoordinateSystem.AxisX.Z) > 0.001 ? 1 : 0);
        var displAxisY = (Math.Abs(view.DisplayCoordinateSystem.AxisY.X) > 0.001 ? 1 : 0)
            + (Math.Abs(view.DisplayCoordinateSystem.AxisY.Y) > 0.001 ? 1 : 0)
            + (Math.Abs(view.DisplayCoordinateSystem.AxisY.Z) > 0.001 ? 1 : 0);

        // counts the non-zero coordinates of each axis
        return displAxisX < 3 && displAxisY < 3;
    }

    /// <summary>
    /// Only the base point whose Id equals projectBasePointNumber sets the out values; if several
    /// match, the last one wins. Without a match the vector stays zero. The angle always gets π/2
    /// added after the loop. So angleToNorth 0.5 gives about 1.0708, and no match gives π/2.
    /// </summary>
    public static List<System.Xml.Linq.XElement> BuildBasePointElements(int? projectBasePointNumber, out Vector3D normalVector, out double angle)
    {
        angle = 0;
        normalVector = Vector3D.Zero();
        List<System.Xml.Linq.XElement> xBasePoints = new List<System.Xml.Linq.XElement>();

        foreach (BasePoint basePoint in BasePointHelper.GetBasePoints())
        {
            double x = 0;
            double y = 0;
            double angleToNorth = 0;
            double elevation = 0;
            bool isProjectBasePoint = basePoint.IsProjectBasePoint;
            x = basePoint.NorthSouth;
            y = basePoint.EastWest;
            angleToNorth = basePoint.AngleToNorth;
            elevation = basePoint.Elevation;
            Point toPoint = GeometryExtensions.ToVector(new Point(basePoint.LocationInModelX, basePoint.LocationInModelY, basePoint.LocationInModelZ));

            var xLevel = new System.Xml.Linq.XElement("Level");

            // The origin uses north-south as X, elevation as Y and east-west as Z.
            Tekla.Structures.Geometry3d.Point pointLevel = UnitConverter.ToInternalPoint(new Point(x, elevation, y));

            Tekla.Structures.Geometry3d.Point projectPoint = new Point();

            xLevel.SetAttributeValue("origin", UnitConverter.FormatPoint(pointLevel));
            xLevel.SetAttributeValue("projectNorthDegrees", angleToNorth.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));

            if (toPoint != null)
            {
                // The model location is reordered as (Y, Z, X). Without it, the project point
                // stays at the origin and this attribute is omitted.
                projectPoint = new Point(toPoint.Y, toPoint.Z, toPoint.X);
                xLevel.SetAttributeValue("localProjectPoint", UnitConverter.FormatPoint(projectPoint));
            }

            var isProjectBP = basePoint.Id == projectBasePointNumber;

            xLevel.SetAttributeValue("name", basePoint.Name);
            // ispbp is the point's own flag, while istrue tells whether its Id matches the
            // requested number; the two can differ.
            xLevel.SetAttributeValue("ispbp", isProjectBasePoint.ToString());
            xLevel.SetAttributeValue("istrue", isProjectBP);

            xBasePoints.Add(xLevel);

            if (isProjectBP)
            {
                angle = -angleToNorth;
                normalVector = GeometryExtensions.ToPoint3d(pointLevel);
                // Subtracts the rotated project point from the origin, then turns the result a
                // quarter turn about Z.
                normalVector = normalVector - AngleMath.RotateAroundZ(angle).TransformVector(GeometryExtensions.ToPoint3d(projectPoint));
                normalVector = AngleMath.RotateAroundZ(System.Math.PI / 2).TransformVector(normalVector);
            }
        }

        angle = angle + (System.Math.PI / 2);

        return xBasePoints;
    }

    /// <summary>
    /// Averages the bounding-box midpoints of up to 100 parts or pour objects. Other objects are
    /// skipped and not counted. The average goes to internal units, its YZX value is taken, and
    /// that value's Y is set to zero. For example, midpoints (0,0,0) and (10,20,30) average to
    /// (5,10,15). If nothing is found, a warning is logged and the zero vector is returned.
    /// </summary>
    public static Vector3D GetModelCenter(Model mModel)
    {
        ModelObjectEnumerator moe = null;

        var partsList = new List<Point>();
        var bottomCenter = new Point();
        var i = 0;

        try
        {
            var filterExpressions = GetPartsFilter(null);

            moe = mModel.GetModelObjectSelector().GetObjectsByFilter(filterExpressions);

            while (moe.MoveNext() && i < 100)
            {
                var modelObject = moe.Current;

                var partMidPoint = new Point();
                if (modelObject is Tekla.Structures.Model.Part part)
                {
                    partMidPoint = Midpoint(part.GetSolid()?.MaximumPoint, part.GetSolid()?.MinimumPoint);
                }
                else if (modelObject is PourObject pourObject)
                {
                    partMidPoint = Midpoint(pourObject.GetSolid()?.MaximumPoint, pourObject.GetSolid()?.MinimumPoint);
                }
                else
                {
                    continue;
                }

                partsList.Add(partMidPoint);
                bottomCenter = bottomCenter + partMidPoint;
                i++;
            }

            if (partsList.Count < 1)
            {
                Logger.LogWarning("Object with specified filter not found", null);

                return Vector3D.Zero();
            }
        }
        catch (Exception e)
        {
            var message = "Error in bottomCenter estimate " + e + " " + e.StackTrace;
            Logger.LogError(message, null);
        }

        bottomCenter = GeometryExtensions.DivideBy(bottomCenter, partsList.Count);

        var modelCenter = GeometryExtensions.ToPoint3d(UnitConverter.ToInternalPoint(bottomCenter));
        var modelCenter1 = modelCenter.YZX;
        modelCenter1.Y = 0;

        return modelCenter1;
    }

    /// <summary>
    /// Gets the filter used to select parts.
    /// </summary>
    /// <param name="tView">View. Not used.</param>
    /// <returns>Filter for parts.</returns>
    private static Tekla.Structures.Filtering.BinaryFilterExpressionCollection GetPartsFilter(Tekla.Structures.Model.UI.View tView)
    {
        // Holds one condition: the object type equals PART.
        var filter = new Tekla.Structures.Filtering.BinaryFilterExpressionCollection();
        filter.Add(new Tekla.Structures.Filtering.BinaryFilterExpressionItem(
                new Tekla.Structures.Filtering.BinaryFilterExpression(
                new Tekla.Structures.Filtering.Categories.ObjectFilterExpressions.Type(),
                Tekla.Structures.Filtering.NumericOperatorType.IS_EQUAL,
                new Tekla.Structures.Filtering.NumericConstantFilterExpression(Tekla.Structures.TeklaStructuresDatabaseTypeEnum.PART))));

        return filter;
    }
}
