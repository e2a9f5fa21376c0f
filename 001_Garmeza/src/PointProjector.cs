/*
 * Converts 2D points into 3D scene coordinates for an ImportedMeasure, and converts scene points
 * back, by combining a caller-supplied conversion delegate (geoCore), an optional grid shift
 * interpolated from the drawing's Kind grid, and a chain of offset, scale, rotation, optional axis
 * swap and Factor. ProjectPoints sends all points to geoCore in one batch. It then applies the
 * Secondary-grid shift and the chain to each point, and places the result on the X/-Z plane with a
 * height as Y. The unproject methods undo the chain in reverse order, subtract the Primary-grid
 * shift, and call geoCore with the two unit strings in the opposite order. The grid shift finds
 * the containing cell with binary searches plus an edge walk, then blends the cell's four corner
 * samples.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PointProjector
{
    /// <summary>
    /// Passed to geoCore as the source unit string when projecting and as the target when
    /// unprojecting, always opposite drawing.Units.
    /// </summary>
    public static readonly string ComputeMode = ResourceStrings.LookupString(-337308969);

    /// <summary>
    /// Returns an empty list for null or empty points; heightList may be null or shorter than
    /// points.
    /// </summary>
    public static List<Vector3D> ProjectPoints(ImportedMeasure drawing, List<Vector2D> points, Func<double[], string, string, double[]> geoCore, List<double?> heightList)
    {
        if (points == null || !points.Any())
        {
            return new List<Vector3D>();
        }
        // Each point is flattened Y first, so (X=3, Y=7) becomes [7, 3].
        double[] array = points.SelectMany((Vector2D p) => new double[2] { p.Y, p.X }).ToArray();
        double[] array2 = geoCore(array, ComputeMode, drawing.Units);
        // Derives the group size from the returned length, e.g. 6 values for 2 points gives 3 per
        // point. Only the first two values of each group are used, and a missing second value
        // becomes 0.
        int valuesPerPoint = array2.Length / points.Count;
        List<Vector2D> list = array2.Select((double val, int i) => new { val, i })
            .GroupBy(item => item.i / valuesPerPoint)
            .Select(group => new Vector2D(group.ElementAtOrDefault(0)?.val ?? 0.0, group.ElementAtOrDefault(1)?.val ?? 0.0))
            .ToList();
        List<Vector3D> list2 = new List<Vector3D>();
        for (int i = 0; i < list.Count; i++)
        {
            Vector2D shifted = list[i];
            // The shift is looked up at the input point in the same (Y, X) order that was sent to
            // geoCore, on the Secondary grid (isLocal defaults to true), and is added to the
            // converted point.
            shifted = GetGridShift(drawing.Kind, new Vector2D(points[i].Y, points[i].X)) + shifted;
            // The offset is added before scaling by Limit; with null Dimensions the offset is 0
            // and the scale is 1.
            Vector2D @base = (shifted + new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0)) * (drawing.Dimensions?.Limit ?? 1.0);
            Vector2D c = RotateForward(drawing, @base);
            // Factor is applied last, so UnprojectPoints divides by it first.
            Vector2D scaled = ApplyAxisSwap(drawing, c) * drawing.Factor;
            // Missing or null heights become 0.
            double height = ((heightList != null && i < heightList.Count) ? (heightList[i] ?? 0.0) : 0.0);
            // Plane X stays X, the height becomes Y, and plane Y is negated into Z;
            // UnprojectPoints reads back (X, -Z) and drops Y.
            list2.Add(new Vector3D(scaled.X, height, 0.0 - scaled.Y));
        }
        return list2;
    }

    /// <summary>
    /// Inverse of ProjectPoints: each step is undone in reverse order, and geoCore is called last
    /// with the unit strings swapped.
    /// </summary>
    public static List<Vector2D> UnprojectPoints(ImportedMeasure drawing, List<Vector3D> points, Func<double[], string, string, double[]> geoCore)
    {
        if (points == null || !points.Any())
        {
            return new List<Vector2D>();
        }
        List<Vector2D> list = new List<Vector2D>();
        for (int i = 0; i < points.Count; i++)
        {
            Vector2D swapped = ApplyAxisSwap(drawing, new Vector2D(points[i].X, 0.0 - points[i].Z) * (1.0 / drawing.Factor));
            // RotateBack undoes RotateForward; dividing by Limit and then subtracting (Threshold,
            // Tolerance) undoes the scale-after-offset order.
            Vector2D local = RotateBack(drawing, swapped) * (1.0 / (drawing.Dimensions?.Limit ?? 1.0)) - new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0);
            // Unlike projection, the shift is evaluated at the local point on the Primary grid
            // (isLocal false).
            Vector2D shift = GetGridShift(drawing.Kind, local, false);
            Vector2D item = local - shift;
            list.Add(item);
        }
        // Sent as X then Y, the reverse of the (Y, X) order ProjectPoints feeds to the ComputeMode
        // side.
        double[] ny = list.SelectMany((Vector2D p) => new double[2] { p.X, p.Y }).ToArray();
        double[] points2 = geoCore(ny, drawing.Units, ComputeMode);
        // Swapping each pair restores the (Y, X) to (X, Y) order that ProjectPoints used for its
        // input points.
        SwapPairs(points2);
        int valuesPerPoint = points2.Length / list.Count;
        return points2.Select((double val, int i) => new { val, i })
            .GroupBy(item => item.i / valuesPerPoint)
            .Select(group => new Vector2D(group.ElementAtOrDefault(0)?.val ?? 0.0, group.ElementAtOrDefault(1)?.val ?? 0.0))
            .ToList();
    }

    /// <summary>
    /// Swaps adjacent values in place: [a, b, c, d] becomes [b, a, d, c]; a trailing odd value is
    /// left alone.
    /// </summary>
    private static void SwapPairs(double[] list)
    {
        for (int i = 0; i < list.Length - 1; i += 2)
        {
            double num = list[i];
            list[i] = list[i + 1];
            list[i + 1] = num;
        }
    }

    /// <summary>
    /// Single-point form of UnprojectPoints that takes a plane point directly: no Z negation or
    /// division by Factor is done here.
    /// </summary>
    public static Vector2D UnprojectPoint(ImportedMeasure drawing, Vector2D point, Func<double[], string, string, double[]> geoCore)
    {
        Vector2D swapped = ApplyAxisSwap(drawing, point);
        Vector2D local = RotateBack(drawing, swapped) * (1.0 / (drawing.Dimensions?.Limit ?? 1.0)) - new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0);
        Vector2D shift = GetGridShift(drawing.Kind, local, false);
        Vector2D corrected = local - shift;
        double[] array = geoCore(new double[2] { corrected.X, corrected.Y }, drawing.Units, ComputeMode);
        // Requires geoCore to return at least two values; the first two are swapped back, as in
        // UnprojectPoints.
        return new Vector2D(array[1], array[0]);
    }

    /// <summary>
    /// Turns the point clockwise by Angle radians: with Angle π/2, (1, 0) becomes (0, -1).
    /// </summary>
    private static Vector2D RotateForward(ImportedMeasure drawing, Vector2D p)
    {
        double angle = drawing.Dimensions?.Angle ?? 0.0;
        double x = p.X * Math.Cos(angle) + p.Y * Math.Sin(angle);
        double y = p.Y * Math.Cos(angle) - p.X * Math.Sin(angle);
        return new Vector2D(x, y);
    }

    /// <summary>
    /// Counter-clockwise turn by the same Angle, undoing RotateForward: (0, -1) at π/2 returns to
    /// (1, 0).
    /// </summary>
    private static Vector2D RotateBack(ImportedMeasure drawing, Vector2D p)
    {
        double angle = drawing.Dimensions?.Angle ?? 0.0;
        double x = p.X * Math.Cos(angle) - p.Y * Math.Sin(angle);
        double y = p.X * Math.Sin(angle) + p.Y * Math.Cos(angle);
        return new Vector2D(x, y);
    }

    /// <summary>
    /// Null Dimensions, or IsEnabled false or null, leaves the point unchanged; the same helper is
    /// used in both directions.
    /// </summary>
    private static Vector2D ApplyAxisSwap(ImportedMeasure drawing, Vector2D point)
    {
        if (drawing.Dimensions?.IsEnabled != true)
        {
            return point;
        }
        return point.Swapped;
    }

    /// <summary>
    /// A null grid gives a zero shift; isLocal picks the Secondary samples when true and the
    /// Primary samples when false.
    /// </summary>
    private static Vector2D GetGridShift(Batch gridElevations, Vector2D point, bool isLocal = true)
    {
        if (gridElevations == null)
        {
            return new Vector2D(0.0, 0.0);
        }
        GridSample first = GetGridSample(gridElevations, 0, 0, isLocal);
        GridSample last = GetGridSample(gridElevations, gridElevations.Version - 1, gridElevations.Revision - 1, isLocal);
        // Only points strictly inside the box spanned by the first and last sample positions are
        // shifted; points on or beyond its edges get a zero shift.
        if (Math.Max(first.GridPosition.X, last.GridPosition.X) <= point.X || Math.Min(first.GridPosition.X, last.GridPosition.X) >= point.X || Math.Max(first.GridPosition.Y, last.GridPosition.Y) <= point.Y || Math.Min(first.GridPosition.Y, last.GridPosition.Y) >= point.Y)
        {
            return new Vector2D(0.0, 0.0);
        }
        GridCellIndices cell = FindGridCell(gridElevations, point.X, point.Y, isLocal);
        // Corners are passed as upper-right, lower-right, upper-left, lower-left, so
        // InterpolateShift's first pair is the right column and its second pair the left column.
        GridSample sample1 = GetGridSample(gridElevations, cell.UpperRowIndex, cell.RightColIndex, isLocal);
        GridSample sample2 = GetGridSample(gridElevations, cell.LowerRowIndex, cell.RightColIndex, isLocal);
        GridSample sample3 = GetGridSample(gridElevations, cell.UpperRowIndex, cell.LeftColIndex, isLocal);
        GridSample sample4 = GetGridSample(gridElevations, cell.LowerRowIndex, cell.LeftColIndex, isLocal);
        return InterpolateShift(point.X, point.Y, sample1, sample2, sample3, sample4);
    }

    /// <summary>
    /// Bilinear-style blend: each column pair is interpolated in Y, then the two results are
    /// blended in X. Example: samples at (0,10) value 2 and (0,0) value 0, and at (10,10) value 4
    /// and (10,0) value 0; at (5,5) the columns give 1 and 2, and the blend gives 1.5.
    /// </summary>
    private static Vector2D InterpolateShift(double x, double y, GridSample LB, GridSample LT, GridSample RB, GridSample RT)
    {
        // The weights (LB.Y - y)/(LB.Y - LT.Y) and (y - LT.Y)/(LB.Y - LT.Y) sum to 1 and give LB's
        // full value at y = LB.Y.
        double num = (LB.GridPosition.Y - y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LT.SampleValue.X + (y - LT.GridPosition.Y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LB.SampleValue.X;
        double num2 = (LB.GridPosition.Y - y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LT.SampleValue.Y + (y - LT.GridPosition.Y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LB.SampleValue.Y;
        double num3 = (RB.GridPosition.Y - y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RT.SampleValue.X + (y - RT.GridPosition.Y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RB.SampleValue.X;
        double num4 = (RB.GridPosition.Y - y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RT.SampleValue.Y + (y - RT.GridPosition.Y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RB.SampleValue.Y;
        // Each X weight is the average of the fractions measured on both rows, so a cell whose
        // rows have different X spacing still gets weights that sum to 1.
        double num5 = ((RT.GridPosition.X - x) / (RT.GridPosition.X - LT.GridPosition.X) + (RB.GridPosition.X - x) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * num + ((x - LT.GridPosition.X) / (RT.GridPosition.X - LT.GridPosition.X) + (x - LB.GridPosition.X) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * num3;
        double num6 = ((RT.GridPosition.X - x) / (RT.GridPosition.X - LT.GridPosition.X) + (RB.GridPosition.X - x) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * num2 + ((x - LT.GridPosition.X) / (RT.GridPosition.X - LT.GridPosition.X) + (x - LB.GridPosition.X) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * num4;
        return new Vector2D(num5, num6);
    }

    /// <summary>
    /// Returns row and column index pairs of the cell containing (x, y). The binary searches give a
    /// starting estimate, neighbour checks pick a bracketing pair, and an edge walk moves the cell
    /// until the point lies inside it.
    /// </summary>
    private static GridCellIndices FindGridCell(Batch gridElevations, double x, double y, bool isLocal)
    {
        double num = 0.0;
        double num2 = gridElevations.Revision - 1;
        double num3 = 0.0;
        double num4 = gridElevations.Version - 1;
        int num5 = 0;
        int num6 = 0;
        GridSample sample = default(GridSample);
        GridSample neighbour = default(GridSample);
        // Binary search over rows along column 0; it moves to higher rows while the sample Y
        // exceeds y.
        while (num3 < num4)
        {
            // The bounds are doubles so Math.Floor still rounds down correctly if the high bound
            // drops to -1.
            num5 = (int)Math.Floor((num3 + num4) / 2.0);
            sample = GetGridSample(gridElevations, num5, num6, isLocal);
            if (sample.GridPosition.Y > y)
            {
                num3 = num5 + 1;
            }
            else
            {
                num4 = num5 - 1;
            }
        }
        num5 = (int)Math.Floor((num3 + num4) / 2.0);
        // Same search over columns along the found row, moving to higher columns while the sample
        // X exceeds x.
        while (num < num2)
        {
            num6 = (int)Math.Floor((num + num2) / 2.0);
            sample = GetGridSample(gridElevations, num5, num6, isLocal);
            if (sample.GridPosition.X > x)
            {
                num = num6 + 1;
            }
            else
            {
                num2 = num6 - 1;
            }
        }
        num6 = (int)Math.Floor((num + num2) / 2.0);
        GridCellIndices result = default(GridCellIndices);
        sample = GetGridSample(gridElevations, num5, num6, isLocal);
        // Each neighbour check sets a pair only if x (or y) lies between the two samples in either
        // order; a later matching check overrides an earlier one, and unmatched pairs stay at 0.
        if (num6 > 0)
        {
            neighbour = GetGridSample(gridElevations, num5, num6 - 1, isLocal);
            if ((sample.GridPosition.X >= x && x >= neighbour.GridPosition.X) || (sample.GridPosition.X <= x && x <= neighbour.GridPosition.X))
            {
                result.LeftColIndex = num6 - 1;
                result.RightColIndex = num6;
            }
        }
        if (num6 < gridElevations.Revision - 1)
        {
            neighbour = GetGridSample(gridElevations, num5, num6 + 1, isLocal);
            if ((sample.GridPosition.X >= x && x >= neighbour.GridPosition.X) || (sample.GridPosition.X <= x && x <= neighbour.GridPosition.X))
            {
                result.LeftColIndex = num6;
                result.RightColIndex = num6 + 1;
            }
        }
        if (num5 > 0)
        {
            neighbour = GetGridSample(gridElevations, num5 - 1, num6, isLocal);
            if ((sample.GridPosition.Y >= y && y >= neighbour.GridPosition.Y) || (sample.GridPosition.Y <= y && y <= neighbour.GridPosition.Y))
            {
                result.LowerRowIndex = num5 - 1;
                result.UpperRowIndex = num5;
            }
        }
        if (num5 < gridElevations.Version - 1)
        {
            neighbour = GetGridSample(gridElevations, num5 + 1, num6, isLocal);
            if ((sample.GridPosition.Y >= y && y >= neighbour.GridPosition.Y) || (sample.GridPosition.Y <= y && y <= neighbour.GridPosition.Y))
            {
                result.LowerRowIndex = num5;
                result.UpperRowIndex = num5 + 1;
            }
        }
        Vector2D point = new Vector2D(x, y);
        // Walks one cell at a time across whichever edge the point lies outside of, which handles
        // grids whose rows and columns are not straight.
        while (true)
        {
            GridSample sample1 = GetGridSample(gridElevations, result.UpperRowIndex, result.RightColIndex, isLocal);
            GridSample sample2 = GetGridSample(gridElevations, result.LowerRowIndex, result.RightColIndex, isLocal);
            GridSample sample3 = GetGridSample(gridElevations, result.UpperRowIndex, result.LeftColIndex, isLocal);
            GridSample sample4 = GetGridSample(gridElevations, result.LowerRowIndex, result.LeftColIndex, isLocal);
            // The edges are tested as lower, left, upper, right; a negative side value moves the
            // cell down, left, up or right.
            if (EdgeSide(sample2, sample4, point) < 0.0)
            {
                result.LowerRowIndex--;
                result.UpperRowIndex--;
            }
            else if (EdgeSide(sample4, sample3, point) < 0.0)
            {
                result.LeftColIndex--;
                result.RightColIndex--;
            }
            else if (EdgeSide(sample3, sample1, point) < 0.0)
            {
                result.LowerRowIndex++;
                result.UpperRowIndex++;
            }
            else
            {
                // Stops once the point is on a non-negative side of all four edges, so points
                // exactly on an edge count as inside.
                if (!(EdgeSide(sample1, sample2, point) < 0.0))
                {
                    break;
                }
                result.LeftColIndex++;
                result.RightColIndex++;
            }
        }
        return result;
    }

    /// <summary>
    /// Sign of the cross product of the edge vector (LB - LT) and (point - LT), which tells which
    /// side of the edge the point lies on.
    /// </summary>
    private static double EdgeSide(GridSample LB, GridSample LT, Vector2D point)
    {
        Vector2D bA = LB.GridPosition - LT.GridPosition;
        Vector2D p = point - LT.GridPosition;
        return Vector2D.Cross(bA, p);
    }

    /// <summary>
    /// x is a row index and y a column index; samples are stored column by column, e.g. Version 4,
    /// row 1, column 2 gives index 9.
    /// </summary>
    private static GridSample GetGridSample(Batch gridElevations, int x, int y, bool isLocal)
    {
        ScreenRect j = ((!isLocal) ? gridElevations.Primary[gridElevations.Version * y + x] : gridElevations.Secondary[gridElevations.Version * y + x]);
        // Left and Top give the sample's grid position; Right and Bottom hold its shift value.
        return new GridSample
        {
            SampleValue = new Vector2D(j.Right, j.Bottom),
            GridPosition = new Vector2D(j.Left, j.Top)
        };
    }

    /// <summary>
    /// Row and column index pairs of a grid cell; fields not set by FindGridCell stay 0.
    /// </summary>
    private struct GridCellIndices
    {
        public int LowerRowIndex;

        public int LeftColIndex;

        public int UpperRowIndex;

        public int RightColIndex;
    }

    /// <summary>
    /// Holds one grid sample: its position and the shift value stored there.
    /// </summary>
    private struct GridSample
    {
        public Vector2D SampleValue;

        public Vector2D GridPosition;
    }
}
