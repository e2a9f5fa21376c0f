/*
 * Converts 2D points to 3D model points and back. ProjectPoints passes the flattened coordinates
 * to a caller-supplied geoCore converter. It then adds a grid shift interpolated from the
 * drawing's Batch, offsets and scales, rotates, optionally swaps axes and scales by Factor.
 * UnprojectPoints and UnprojectPoint undo those steps in reverse order, then call geoCore with its
 * two string arguments exchanged. The grid shift comes from locating the cell that holds the
 * point, by binary search and then a walk across edges, and blending that cell's four corner
 * samples. Nothing is kept between calls apart from the ComputeMode string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PointProjector
{
    /// <summary>
    /// Read once when the class is first used. It is passed to geoCore as the second argument when
    /// projecting and as the third when unprojecting, with drawing.Units in the other slot.
    /// </summary>
    public static readonly string ComputeMode = ResourceStrings.LookupString(-337308969);

    /// <summary>
    /// The ith result uses points[i] for its grid-shift lookup and heightList[i] for its height,
    /// which becomes the Y component while the plane Y is negated into Z.
    /// </summary>
    public static List<Vector3D> ProjectPoints(ImportedMeasure drawing, List<Vector2D> points, Func<double[], string, string, double[]> geoCore, List<double?> heightList)
    {
        if (points == null || !points.Any())
        {
            return new List<Vector3D>();
        }
        // Each point is sent as Y then X, so geoCore receives pairs like {p.Y, p.X}.
        double[] inputCoordinates = points.SelectMany((Vector2D p) => new double[2] { p.Y, p.X }).ToArray();
        double[] outputCoordinates = geoCore(inputCoordinates, ComputeMode, drawing.Units);
        // geoCore may return more than two values per point, so the width per point is found by
        // integer division: 9 values for 3 points gives 3. Only the first two values of each group
        // are used, and a missing value reads as 0.
        int valuesPerPoint = outputCoordinates.Length / points.Count;
        List<Vector2D> planePoints = outputCoordinates.Select((double val, int i) => new { val, i })
            .GroupBy(item => item.i / valuesPerPoint)
            .Select(group => new Vector2D(group.ElementAtOrDefault(0)?.val ?? 0.0, group.ElementAtOrDefault(1)?.val ?? 0.0))
            .ToList();
        List<Vector3D> modelPoints = new List<Vector3D>();
        for (int i = 0; i < planePoints.Count; i++)
        {
            Vector2D shifted = planePoints[i];
            // isLocal defaults to true, so the shift is read from the Secondary array at the input
            // point with its axes put back to (Y, X). Outside the grid the shift is zero.
            shifted = GetGridShift(drawing.Kind, new Vector2D(points[i].Y, points[i].X)) + shifted;
            // Offset by (Threshold, Tolerance), then scale by Limit; a null Dimensions means
            // offset 0 and scale 1. Example: shifted (10, 20), offset (1, 2) and Limit 2 give (22,
            // 44).
            Vector2D @base = (shifted + new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0)) * (drawing.Dimensions?.Limit ?? 1.0);
            Vector2D c = RotateForward(drawing, @base);
            Vector2D scaled = ApplyAxisSwap(drawing, c) * drawing.Factor;
            // Missing or null heights become 0.
            double height = ((heightList != null && i < heightList.Count) ? (heightList[i] ?? 0.0) : 0.0);
            // Model space is Y-up, so the plane Y is stored as negative Z.
            modelPoints.Add(new Vector3D(scaled.X, height, 0.0 - scaled.Y));
        }
        return modelPoints;
    }

    public static List<Vector2D> UnprojectPoints(ImportedMeasure drawing, List<Vector3D> points, Func<double[], string, string, double[]> geoCore)
    {
        if (points == null || !points.Any())
        {
            return new List<Vector2D>();
        }
        List<Vector2D> localPoints = new List<Vector2D>();
        for (int i = 0; i < points.Count; i++)
        {
            // Undoes the last steps of ProjectPoints: the negated Z and the Factor scale first,
            // then the axis swap. Scaling and swapping commute, so their order does not matter.
            Vector2D swapped = ApplyAxisSwap(drawing, new Vector2D(points[i].X, 0.0 - points[i].Z) * (1.0 / drawing.Factor));
            // RotateBack reverses RotateForward. Dividing by Limit and then subtracting the offset
            // reverses the offset-then-scale step of ProjectPoints.
            Vector2D local = RotateBack(drawing, swapped) * (1.0 / (drawing.Dimensions?.Limit ?? 1.0)) - new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0);
            // Unlike the forward direction, the shift here is read from the Primary array at the
            // local point. The round trip returns the original point only where this shift equals
            // the one the forward path read from Secondary.
            Vector2D shift = GetGridShift(drawing.Kind, local, false);
            Vector2D corrected = local - shift;
            localPoints.Add(corrected);
        }
        double[] localCoordinates = localPoints.SelectMany((Vector2D p) => new double[2] { p.X, p.Y }).ToArray();
        // The two string arguments are exchanged relative to ProjectPoints.
        double[] geoCoordinates = geoCore(localCoordinates, drawing.Units, ComputeMode);
        // Restores the (X, Y) order that ProjectPoints flips to (Y, X) on input.
        SwapPairs(geoCoordinates);
        int valuesPerPoint = geoCoordinates.Length / localPoints.Count;
        return geoCoordinates.Select((double val, int i) => new { val, i })
            .GroupBy(item => item.i / valuesPerPoint)
            .Select(group => new Vector2D(group.ElementAtOrDefault(0)?.val ?? 0.0, group.ElementAtOrDefault(1)?.val ?? 0.0))
            .ToList();
    }

    /// <summary>
    /// Swaps each adjacent pair in place, so {1,2,3,4,5} becomes {2,1,4,3,5}; a trailing odd
    /// element is left as is.
    /// </summary>
    private static void SwapPairs(double[] list)
    {
        for (int i = 0; i < list.Length - 1; i += 2)
        {
            double temp = list[i];
            list[i] = list[i + 1];
            list[i + 1] = temp;
        }
    }

    /// <summary>
    /// Single-point form of UnprojectPoints, but point is taken as already in the plane, with no
    /// Factor division and no Z negation. The first two values geoCore returns are swapped into the
    /// result, as SwapPairs does.
    /// </summary>
    public static Vector2D UnprojectPoint(ImportedMeasure drawing, Vector2D point, Func<double[], string, string, double[]> geoCore)
    {
        Vector2D swapped = ApplyAxisSwap(drawing, point);
        Vector2D local = RotateBack(drawing, swapped) * (1.0 / (drawing.Dimensions?.Limit ?? 1.0)) - new Vector2D(drawing.Dimensions?.Threshold ?? 0.0, drawing.Dimensions?.Tolerance ?? 0.0);
        Vector2D shift = GetGridShift(drawing.Kind, local, false);
        Vector2D corrected = local - shift;
        double[] geoCoordinates = geoCore(new double[2] { corrected.X, corrected.Y }, drawing.Units, ComputeMode);
        return new Vector2D(geoCoordinates[1], geoCoordinates[0]);
    }

    /// <summary>
    /// Rotates by minus Angle, in radians as Math.Cos and Math.Sin take it. With angle π/2, (1, 0)
    /// maps to (0, -1).
    /// </summary>
    private static Vector2D RotateForward(ImportedMeasure drawing, Vector2D p)
    {
        double angle = drawing.Dimensions?.Angle ?? 0.0;
        double x = p.X * Math.Cos(angle) + p.Y * Math.Sin(angle);
        double y = p.Y * Math.Cos(angle) - p.X * Math.Sin(angle);
        return new Vector2D(x, y);
    }

    /// <summary>
    /// Inverse of RotateForward, rotating by plus Angle: with angle π/2, (0, -1) maps back to (1,
    /// 0).
    /// </summary>
    private static Vector2D RotateBack(ImportedMeasure drawing, Vector2D p)
    {
        double angle = drawing.Dimensions?.Angle ?? 0.0;
        double x = p.X * Math.Cos(angle) - p.Y * Math.Sin(angle);
        double y = p.X * Math.Sin(angle) + p.Y * Math.Cos(angle);
        return new Vector2D(x, y);
    }

    /// <summary>
    /// Swaps only when Dimensions exists and IsEnabled is true; a null Dimensions leaves the point
    /// unchanged.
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
    /// Returns zero when there is no grid, or when the point is not strictly inside the box spanned
    /// by sample (0, 0) and sample (Version-1, Revision-1), so points on the border get no shift.
    /// isLocal picks Secondary when true and Primary when false.
    /// </summary>
    private static Vector2D GetGridShift(Batch gridElevations, Vector2D point, bool isLocal = true)
    {
        if (gridElevations == null)
        {
            return new Vector2D(0.0, 0.0);
        }
        GridSample first = GetGridSample(gridElevations, 0, 0, isLocal);
        GridSample last = GetGridSample(gridElevations, gridElevations.Version - 1, gridElevations.Revision - 1, isLocal);
        if (Math.Max(first.GridPosition.X, last.GridPosition.X) <= point.X || Math.Min(first.GridPosition.X, last.GridPosition.X) >= point.X || Math.Max(first.GridPosition.Y, last.GridPosition.Y) <= point.Y || Math.Min(first.GridPosition.Y, last.GridPosition.Y) >= point.Y)
        {
            return new Vector2D(0.0, 0.0);
        }
        GridCellIndices cell = FindGridCell(gridElevations, point.X, point.Y, isLocal);
        // The two right-column corners go in as InterpolateShift's first pair and the two
        // left-column corners as its second.
        GridSample sample1 = GetGridSample(gridElevations, cell.UpperRowIndex, cell.RightColIndex, isLocal);
        GridSample sample2 = GetGridSample(gridElevations, cell.LowerRowIndex, cell.RightColIndex, isLocal);
        GridSample sample3 = GetGridSample(gridElevations, cell.UpperRowIndex, cell.LeftColIndex, isLocal);
        GridSample sample4 = GetGridSample(gridElevations, cell.LowerRowIndex, cell.LeftColIndex, isLocal);
        return InterpolateShift(point.X, point.Y, sample1, sample2, sample3, sample4);
    }

    /// <summary>
    /// Blends linearly along Y within each pair, then along X between the pairs. The X weight is
    /// averaged from both edges, so the weights still sum to 1 in non-rectangular cells. Example:
    /// LB.Y 0, LT.Y 10 and y 4 give weight 0.4 on LT and 0.6 on LB; with values 1 and 3 the result
    /// is 2.2. The samples of a pair must differ in Y, and matching samples of the two pairs in X,
    /// or the quotients divide by zero.
    /// </summary>
    private static Vector2D InterpolateShift(double x, double y, GridSample LB, GridSample LT, GridSample RB, GridSample RT)
    {
        double leftShiftX = (LB.GridPosition.Y - y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LT.SampleValue.X + (y - LT.GridPosition.Y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LB.SampleValue.X;
        double leftShiftY = (LB.GridPosition.Y - y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LT.SampleValue.Y + (y - LT.GridPosition.Y) / (LB.GridPosition.Y - LT.GridPosition.Y) * LB.SampleValue.Y;
        double rightShiftX = (RB.GridPosition.Y - y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RT.SampleValue.X + (y - RT.GridPosition.Y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RB.SampleValue.X;
        double rightShiftY = (RB.GridPosition.Y - y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RT.SampleValue.Y + (y - RT.GridPosition.Y) / (RB.GridPosition.Y - RT.GridPosition.Y) * RB.SampleValue.Y;
        // With both pairs at X 0 and 10 and x 2.5, the left pair gets weight 0.75 and the right
        // pair 0.25.
        double shiftX = ((RT.GridPosition.X - x) / (RT.GridPosition.X - LT.GridPosition.X) + (RB.GridPosition.X - x) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * leftShiftX + ((x - LT.GridPosition.X) / (RT.GridPosition.X - LT.GridPosition.X) + (x - LB.GridPosition.X) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * rightShiftX;
        double shiftY = ((RT.GridPosition.X - x) / (RT.GridPosition.X - LT.GridPosition.X) + (RB.GridPosition.X - x) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * leftShiftY + ((x - LT.GridPosition.X) / (RT.GridPosition.X - LT.GridPosition.X) + (x - LB.GridPosition.X) / (RB.GridPosition.X - LB.GridPosition.X)) / 2.0 * rightShiftY;
        return new Vector2D(shiftX, shiftY);
    }

    /// <summary>
    /// Makes a first guess by binary search down column 0 for the row, then along that row for the
    /// column. It then picks neighbours that bracket x and y, and finally walks cell by cell until
    /// the point lies on no negative side of the four edges.
    /// </summary>
    private static GridCellIndices FindGridCell(Batch gridElevations, double x, double y, bool isLocal)
    {
        double lowCol = 0.0;
        double highCol = gridElevations.Revision - 1;
        double lowRow = 0.0;
        double highRow = gridElevations.Version - 1;
        int row = 0;
        int col = 0;
        GridSample sample = default(GridSample);
        GridSample neighbour = default(GridSample);
        // Moves to higher rows while the sample's Y is above y, so it expects Y to fall as the row
        // index grows.
        while (lowRow < highRow)
        {
            row = (int)Math.Floor((lowRow + highRow) / 2.0);
            sample = GetGridSample(gridElevations, row, col, isLocal);
            if (sample.GridPosition.Y > y)
            {
                lowRow = row + 1;
            }
            else
            {
                highRow = row - 1;
            }
        }
        row = (int)Math.Floor((lowRow + highRow) / 2.0);
        // Likewise, higher columns are chosen while the sample's X exceeds x.
        while (lowCol < highCol)
        {
            col = (int)Math.Floor((lowCol + highCol) / 2.0);
            sample = GetGridSample(gridElevations, row, col, isLocal);
            if (sample.GridPosition.X > x)
            {
                lowCol = col + 1;
            }
            else
            {
                highCol = col - 1;
            }
        }
        col = (int)Math.Floor((lowCol + highCol) / 2.0);
        GridCellIndices result = default(GridCellIndices);
        sample = GetGridSample(gridElevations, row, col, isLocal);
        // These neighbour tests accept either ordering of coordinates. The col+1 test runs second,
        // so it wins when both sides bracket x; if neither does, the column pair keeps its default
        // of 0.
        if (col > 0)
        {
            neighbour = GetGridSample(gridElevations, row, col - 1, isLocal);
            if ((sample.GridPosition.X >= x && x >= neighbour.GridPosition.X) || (sample.GridPosition.X <= x && x <= neighbour.GridPosition.X))
            {
                result.LeftColIndex = col - 1;
                result.RightColIndex = col;
            }
        }
        if (col < gridElevations.Revision - 1)
        {
            neighbour = GetGridSample(gridElevations, row, col + 1, isLocal);
            if ((sample.GridPosition.X >= x && x >= neighbour.GridPosition.X) || (sample.GridPosition.X <= x && x <= neighbour.GridPosition.X))
            {
                result.LeftColIndex = col;
                result.RightColIndex = col + 1;
            }
        }
        if (row > 0)
        {
            neighbour = GetGridSample(gridElevations, row - 1, col, isLocal);
            if ((sample.GridPosition.Y >= y && y >= neighbour.GridPosition.Y) || (sample.GridPosition.Y <= y && y <= neighbour.GridPosition.Y))
            {
                result.LowerRowIndex = row - 1;
                result.UpperRowIndex = row;
            }
        }
        if (row < gridElevations.Version - 1)
        {
            neighbour = GetGridSample(gridElevations, row + 1, col, isLocal);
            if ((sample.GridPosition.Y >= y && y >= neighbour.GridPosition.Y) || (sample.GridPosition.Y <= y && y <= neighbour.GridPosition.Y))
            {
                result.LowerRowIndex = row;
                result.UpperRowIndex = row + 1;
            }
        }
        Vector2D point = new Vector2D(x, y);
        // Each pass tests the edges in a fixed order and moves the whole cell one row or column
        // across the first edge giving a negative value. The loop stops only when no edge does.
        while (true)
        {
            GridSample sample1 = GetGridSample(gridElevations, result.UpperRowIndex, result.RightColIndex, isLocal);
            GridSample sample2 = GetGridSample(gridElevations, result.LowerRowIndex, result.RightColIndex, isLocal);
            GridSample sample3 = GetGridSample(gridElevations, result.UpperRowIndex, result.LeftColIndex, isLocal);
            GridSample sample4 = GetGridSample(gridElevations, result.LowerRowIndex, result.LeftColIndex, isLocal);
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
    /// Crosses the edge vector from LT to LB with the offset from LT to point; the walk reads a
    /// negative result as the point lying outside that edge.
    /// </summary>
    private static double EdgeSide(GridSample LB, GridSample LT, Vector2D point)
    {
        Vector2D bA = LB.GridPosition - LT.GridPosition;
        Vector2D p = point - LT.GridPosition;
        return Vector2D.Cross(bA, p);
    }

    /// <summary>
    /// x is the row and y the column, so the flat index is Version * column + row and each column's
    /// Version rows sit together. A ScreenRect holds the grid position in Left/Top and the shift in
    /// Right/Bottom.
    /// </summary>
    private static GridSample GetGridSample(Batch gridElevations, int x, int y, bool isLocal)
    {
        ScreenRect j = ((!isLocal) ? gridElevations.Primary[gridElevations.Version * y + x] : gridElevations.Secondary[gridElevations.Version * y + x]);
        return new GridSample
        {
            SampleValue = new Vector2D(j.Right, j.Bottom),
            GridPosition = new Vector2D(j.Left, j.Top)
        };
    }

    /// <summary>
    /// Row and column indices of the four cell corners, all 0 by default.
    /// </summary>
    private struct GridCellIndices
    {
        public int LowerRowIndex;

        public int LeftColIndex;

        public int UpperRowIndex;

        public int RightColIndex;
    }

    /// <summary>
    /// One grid node: where it sits and the shift stored there.
    /// </summary>
    private struct GridSample
    {
        public Vector2D SampleValue;

        public Vector2D GridPosition;
    }
}
