/*
 * Reads every Tekla grid in the model and turns it into a GridSet. Each grid's coordinate strings
 * are spacings, and they are summed into line positions. Grid lines are built on the grid's own
 * axes, then moved by the grid origin and the base point, turned onto the plan axes and shifted by
 * the offset. The Z spacings give the lowest and highest levels, which become the set's start and
 * end offsets.
 */
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

public static class GridLineFactory
{
    /// <summary>
    /// The grids of the model as grid sets for the export (ProjectXmlWriter): the lines of each grid in metres on the plan,
    /// relative to the base point and shifted by the export's offset, and the lowest and highest grid level.
    /// </summary>
    public static List<GridSet> CreateGrids(global::Tekla.Structures.Model.Model model, Vector3D offset, global::Tekla.Structures.Model.BasePoint basePoint)
    {
        List<GridSet> gridSets = new List<GridSet>();
        global::Tekla.Structures.Model.ModelObjectEnumerator grids = model.GetModelObjectSelector().GetAllObjectsWithType(new[] { typeof(global::Tekla.Structures.Model.Grid) });
        while (grids.MoveNext())
        {
            var grid = grids.Current as global::Tekla.Structures.Model.Grid;
            // Grids without X or Y spacings are skipped and produce no set. A missing Z string
            // counts as a single level at the grid origin's height.
            if (grid == null || string.IsNullOrWhiteSpace(grid.CoordinateX) || string.IsNullOrWhiteSpace(grid.CoordinateY))
            {
                continue;
            }

            double[] xPositions = parsePositions(grid.CoordinateX.Trim());
            double[] yPositions = parsePositions(grid.CoordinateY.Trim());
            double[] zPositions = string.IsNullOrWhiteSpace(grid.CoordinateZ) ? new[] { 0.0 } : parsePositions(grid.CoordinateZ.Trim());
            // Labels are matched to lines by index. Lines without a label get an empty name.
            string[] xLabels = (grid.LabelX ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] yLabels = (grid.LabelY ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

            Vector2D gridOrigin = new Vector2D(grid.Origin.X, grid.Origin.Y);
            // Without a base point the coordinates stay relative to the model origin.
            Vector2D toBasePoint = basePoint == null ? new Vector2D(0.0, 0.0) : new Vector2D(-basePoint.LocationInModelX, -basePoint.LocationInModelY);
            // The offset's X and its negated Z shift the plan, while its Y is added to the heights
            // below.
            Vector2D translation = new Vector2D(offset.X, -offset.Z);

            GridSet gridSet = new GridSet();
            // A new Guid is made on each call, so the same grid gets a different identifier on
            // every export.
            gridSet.SetIdentifier(System.Guid.NewGuid());
            gridSet.SetLabel(grid.Name ?? string.Empty);
            foreach (LinkInfo line in getUniformGridRanges(grid, xPositions, yPositions, xLabels).Concat(getHorizontalGridRanges(grid, xPositions, yPositions, yLabels)))
            {
                gridSet.GetLines().Add(new LinkInfo(
                    rotatePointAroundOrigin(line.GetSource(), 0.0, gridOrigin, toBasePoint, translation, 0.0),
                    rotatePointAroundOrigin(line.GetTarget(), 0.0, gridOrigin, toBasePoint, translation, 0.0),
                    line.Name));
            }

            // Z spacings are summed from the origin height. For example, origin Z 0 and "0 3000
            // 3000" give levels 0, 3000 and 6000, so lowest is 0 and highest is 6000.
            double level = grid.Origin.Z - (basePoint?.LocationInModelZ ?? 0.0);
            double lowest = double.MaxValue;
            double highest = double.MinValue;
            foreach (double spacing in zPositions)
            {
                level += spacing;
                lowest = System.Math.Min(lowest, level);
                highest = System.Math.Max(highest, level);
            }
            gridSet.SetStartOffset(UnitConverter.ToInternalDistance(lowest) + offset.Y);
            gridSet.SetEndOffset(UnitConverter.ToInternalDistance(highest) + offset.Y);
            gridSets.Add(gridSet);
        }

        return gridSets;
    }

    /// <summary>
    /// Builds one line per X position, parallel to Y, at the running sum of the X spacings. For
    /// example, "0 3000 3000" gives lines at 0, 3000 and 6000. An empty positions array makes Min
    /// throw.
    /// </summary>
    private static List<LinkInfo> getUniformGridRanges(global::Tekla.Structures.Model.Grid grid, double[] xPositions, double[] yPositions, string[] ids)
    {
        var minY = yPositions.Min() - grid.ExtensionLeftY;
        // The span uses the smallest Y spacing minus the left extension and the sum of all Y
        // spacings plus the right extension. For example, "0 6000" with extensions of 500 gives
        // -500 to 6500.
        var maxY = yPositions.Sum() + grid.ExtensionRightY;

        List<LinkInfo> gridRanges = new List<LinkInfo>();

        double currentPosition = 0.0;
        for (int i = 0; i < xPositions.Length; i++)
        {
            currentPosition += xPositions[i];
            Vector2D lowerPoint = new Vector2D(currentPosition, minY);
            Vector2D uppperPoint = new Vector2D(currentPosition, maxY);

            var id = i < ids.Length ? ids[i] : string.Empty;
            gridRanges.Add(new LinkInfo(lowerPoint, uppperPoint, id));
        }
        return gridRanges;
    }

    /// <summary>
    /// Mirrors getUniformGridRanges with the axes swapped: one line per Y position, parallel to X,
    /// labelled with the Y labels.
    /// </summary>
    private static List<LinkInfo> getHorizontalGridRanges(global::Tekla.Structures.Model.Grid grid, double[] xPositions, double[] yPositions, string[] ids)
    {
        var minX = xPositions.Min() - grid.ExtensionLeftX;
        var maxX = xPositions.Sum() + grid.ExtensionRightX;

        List<LinkInfo> gridRanges = new List<LinkInfo>();

        double currentPosition = 0.0;
        for (int i = 0; i < yPositions.Length; i++)
        {
            currentPosition += yPositions[i];
            Vector2D lowerPoint = new Vector2D(minX, currentPosition);
            Vector2D uppperPoint = new Vector2D(maxX, currentPosition);

            var id = i < ids.Length ? ids[i] : string.Empty;
            gridRanges.Add(new LinkInfo(lowerPoint, uppperPoint, id));
        }

        return gridRanges;
    }

    /// <summary>
    /// Splitting on null splits on any whitespace. Invariant culture makes '.' the decimal
    /// separator, and a token that is not a number throws FormatException.
    /// </summary>
    private static double[] parsePositions(string positions)
    {
        var parsedPositions = new List<double>();
        var singlePostions = positions.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var singlePosition in singlePostions)
        {
            if (!singlePosition.Contains('*'))
            {
                parsedPositions.Add(double.Parse(singlePosition, CultureInfo.InvariantCulture));
                continue;
            }

            // A token written "n*v" repeats spacing v n times, so "2*3000" adds 3000 twice. The
            // count is parsed as a double and the loop stops at the count, so "2.5*3000" also adds
            // it twice.
            var rangeParams = singlePosition.Split('*');
            var count = double.Parse(rangeParams[0], CultureInfo.InvariantCulture);
            var value = double.Parse(rangeParams[1], CultureInfo.InvariantCulture);

            for (int i = 1; i <= count; i++)
            {
                parsedPositions.Add(value);
            }
        }

        return parsedPositions.ToArray();
    }

    /// <summary>
    /// Steps in order: rotate by angle, add the grid origin, rotate by originAngle, add the
    /// base-point shift, convert with ToPoint2d, map (x, y) to (y, -x), and add the final
    /// translation. With both angles 0, (1000, 0), origin (200, 300) and shift (-100, -100) give
    /// (1100, 200) before ToPoint2d.
    /// </summary>
    private static Vector2D rotatePointAroundOrigin(Vector2D point, double angle, Vector2D triangleLegA, Vector2D triangleLegB, Vector2D finalTranslation, double originAngle)
    {
        point = rotatePoint(point, angle);

        point += triangleLegA;

        point = rotatePoint(point, originAngle);

        point += triangleLegB;

        point = GeometryExtensions.ToPoint2d(point);

        point = new Vector2D(point.Y, -point.X);

        point += finalTranslation;

        return point;
    }

    /// <summary>
    /// Counterclockwise rotation by an angle in radians. An angle of 0 returns the point unchanged.
    /// </summary>
    private static Vector2D rotatePoint(Vector2D point, double angle)
    {
        var cosAngle = System.Math.Cos(angle);
        var sinAngle = System.Math.Sin(angle);

        return new Vector2D(point.X * cosAngle - point.Y * sinAngle, point.X * sinAngle + point.Y * cosAngle);
    }
}
