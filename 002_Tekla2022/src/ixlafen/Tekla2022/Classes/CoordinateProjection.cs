/*
 * Converts 2D points in both directions between a coordinate system named by the context and a
 * local plane, using a transform delegate supplied by the caller. ProjectPoints runs the transform
 * and adds an offset interpolated from an optional distortion grid. It then adds the clip origin,
 * multiplies by the clip width, rotates by the angle held in the clip's Height, may swap axes, and
 * applies the context scale. UnprojectPoints and Unproject undo those steps in reverse order and
 * then call the transform with the two names swapped. The grid helpers find the grid cell that
 * holds a point and blend that cell's four corner nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class CoordinateProjection
{
    /// <summary>
    /// ProjectPoints passes this name as the transform's second argument and the unproject methods
    /// pass it as the third, so the two directions swap the order of the names.
    /// </summary>
    public static readonly string SolverName = StringPool.GetString(744465926);

    public static List<Vector32> ProjectPoints(ProjectionContext context, List<Point2D> points, Func<double[], string, string, double[]> transform, List<double?> heights)
    {
        if (points == null || !points.Any())
        {
            return new List<Vector32>();
        }

        // Each point is flattened Y first, then X, so three points become six values.
        double[] input = points.SelectMany(point => new[] { point.Y, point.X }).ToArray();
        double[] output = transform(input, SolverName, context.CoordinateSystem);
        // This is an integer division. For 3 points, 6 values give 2 per point, and 9 values give
        // 3 per point, with the third of each group dropped below. The transform must return at
        // least one value per point, or this becomes zero and the grouping divides by zero.
        int pointsPerGroup = output.Length / points.Count;

        // Consecutive values are grouped by index divided by pointsPerGroup. A group with no
        // second value gets 0 for Y.
        List<Point2D> projected = output
            .Select((value, index) => new ValuePair<double, int>(value, index))
            .GroupBy(pair => pair.GetSecond() / pointsPerGroup)
            .Select(group => new Point2D(group.ElementAtOrDefault(0)?.GetFirst() ?? 0d, group.ElementAtOrDefault(1)?.GetFirst() ?? 0d))
            .ToList();

        List<Vector32> result = new List<Vector32>();
        for (int i = 0; i < projected.Count; i++)
        {
            Point2D point = projected[i];
            // The correction is sampled at the caller's original point, with its axes put back
            // into X,Y order, and read from the grid's removed table.
            Point2D correction = GetGridOffset(context.DistortionGrid, new Point2D(points[i].Y, points[i].X), true);
            // The clip X,Y offset is added before the multiplication by Width. With no clip, the
            // offset is 0 and the factor is 1. For example, point (1,2) with zero correction and a
            // clip of (10,20) with width 2 becomes (22,44).
            Point2D shifted = (point + correction + new Point2D(context.Clip?.X ?? 0d, context.Clip?.Y ?? 0d)) * (context.Clip?.Width ?? 1d);
            Point2D rotated = Rotate(context, shifted);
            Point2D scaled = SwapAxes(context, rotated) * context.Scale;
            // A missing or null height becomes 0.
            double height = heights == null || i >= heights.Count ? 0d : heights[i].GetValueOrDefault();
            // The height goes in the middle component and plane Y is negated into the third.
            // UnprojectPoints reads X and -Z back and ignores the middle.
            result.Add(new Vector32(scaled.X, height, -scaled.Y));
        }
        return result;
    }

    public static List<Point2D> UnprojectPoints(ProjectionContext context, List<Vector32> points, Func<double[], string, string, double[]> transform)
    {
        if (points == null || !points.Any())
        {
            return new List<Point2D>();
        }

        List<Point2D> local = new List<Point2D>();
        for (int i = 0; i < points.Count; i++)
        {
            Point2D scaled = new Point2D(points[i].X, -points[i].Z) * (1d / context.Scale);
            Point2D swapped = SwapAxes(context, scaled);
            // This divides by width and then subtracts the offset, which reverses the projection
            // step exactly: ((p+o)*w)/w - o = p.
            Point2D unrotated = Unrotate(context, swapped) * (1d / (context.Clip?.Width ?? 1d)) - new Point2D(context.Clip?.X ?? 0d, context.Clip?.Y ?? 0d);
            // Unlike projection, the correction is read from the added table at the local point.
            Point2D correction = GetGridOffset(context.DistortionGrid, unrotated, false);
            local.Add(unrotated - correction);
        }

        double[] input = local.SelectMany(point => new[] { point.X, point.Y }).ToArray();
        double[] output = transform(input, context.CoordinateSystem, SolverName);
        // The swap makes the transform's first value of each pair become Y, which matches the
        // Y-first order ProjectPoints sends out.
        SwapPairs(output);
        int pointsPerGroup = output.Length / local.Count;

        return output
            .Select((value, index) => new ValuePair<double, int>(value, index))
            .GroupBy(pair => pair.GetSecond() / pointsPerGroup)
            .Select(group => new Point2D(group.ElementAtOrDefault(0)?.GetFirst() ?? 0d, group.ElementAtOrDefault(1)?.GetFirst() ?? 0d))
            .ToList();
    }

    /// <summary>
    /// Swaps each adjacent pair in place. An odd trailing value stays where it is.
    /// </summary>
    private static void SwapPairs(double[] values)
    {
        for (int i = 0; i < values.Length - 1; i += 2)
        {
            double next = values[i + 1];
            double current = values[i];
            values[i] = next;
            values[i + 1] = current;
        }
    }

    /// <summary>
    /// Unlike UnprojectPoints, this neither divides by Scale nor reads a Z component, so the point
    /// is taken as already in the unscaled plane. The transform must return at least two values,
    /// which are read back swapped.
    /// </summary>
    public static Point2D Unproject(ProjectionContext context, Point2D point, Func<double[], string, string, double[]> transform)
    {
        Point2D swapped = SwapAxes(context, point);
        Point2D unrotated = Unrotate(context, swapped) * (1d / (context.Clip?.Width ?? 1d)) - new Point2D(context.Clip?.X ?? 0d, context.Clip?.Y ?? 0d);
        Point2D correction = GetGridOffset(context.DistortionGrid, unrotated, false);
        Point2D corrected = unrotated - correction;
        double[] output = transform(new[] { corrected.X, corrected.Y }, context.CoordinateSystem, SolverName);
        return new Point2D(output[1], output[0]);
    }

    /// <summary>
    /// Rotates by the clip's Height in radians, or not at all when there is no clip. At π/2, (1,0)
    /// becomes (0,-1).
    /// </summary>
    private static Point2D Rotate(ProjectionContext context, Point2D point)
    {
        ClipBounds clip = context.Clip;
        double angle = clip == null ? 0d : clip.Height;
        double x = point.X * Math.Cos(angle) + point.Y * Math.Sin(angle);
        double y = point.Y * Math.Cos(angle) - point.X * Math.Sin(angle);
        return new Point2D(x, y);
    }

    /// <summary>
    /// Applies the opposite rotation to Rotate, so (0,-1) at π/2 returns to (1,0).
    /// </summary>
    private static Point2D Unrotate(ProjectionContext context, Point2D point)
    {
        ClipBounds clip = context.Clip;
        double angle = clip == null ? 0d : clip.Height;
        double x = point.X * Math.Cos(angle) - point.Y * Math.Sin(angle);
        double y = point.X * Math.Sin(angle) + point.Y * Math.Cos(angle);
        return new Point2D(x, y);
    }

    private static Point2D SwapAxes(ProjectionContext context, Point2D point)
    {
        // Axes are swapped only when a clip exists and IsValid is true. Swapping is its own
        // inverse, so both directions call this method.
        bool? swap = context.Clip?.IsValid;
        if (!swap.HasValue || !swap.GetValueOrDefault())
        {
            return point;
        }
        return point.Swapped;
    }

    /// <summary>
    /// Returns the offset interpolated from the grid. The inverse flag selects the removed table
    /// instead of the added one.
    /// </summary>
    private static Point2D GetGridOffset(ChangeSet grid, Point2D point, bool inverse)
    {
        if (grid == null)
        {
            return new Point2D(0d, 0d);
        }

        GridNode first = GetNode(grid, 0, 0, inverse);
        // firstIndex is the row count and lastIndex is the column count, so these are the grid's
        // opposite corner nodes.
        GridNode last = GetNode(grid, grid.firstIndex - 1, grid.lastIndex - 1, inverse);
        // Points outside the corner rectangle, or exactly on its edge, get no offset.
        if (Math.Max(first.Position.X, last.Position.X) <= point.X
            || Math.Min(first.Position.X, last.Position.X) >= point.X
            || Math.Max(first.Position.Y, last.Position.Y) <= point.Y
            || Math.Min(first.Position.Y, last.Position.Y) >= point.Y)
        {
            return new Point2D(0d, 0d);
        }

        CellBounds cell = FindCell(grid, point.X, point.Y, inverse);
        GridNode maxMax = GetNode(grid, cell.MaxX, cell.MaxY, inverse);
        GridNode minMax = GetNode(grid, cell.MinX, cell.MaxY, inverse);
        GridNode maxMin = GetNode(grid, cell.MaxX, cell.MinY, inverse);
        GridNode minMin = GetNode(grid, cell.MinX, cell.MinY, inverse);
        return Interpolate(point.X, point.Y, maxMax, minMax, maxMin, minMin);
    }

    /// <summary>
    /// Interpolates along Y within each column pair, then blends the two columns by X. The weights
    /// always sum to 1. For example, take corners at x 0 and 10 and y 0 and 10, a point at (2.5,5),
    /// and only maxMax warped (4,0). Then firstX = 2, secondX = 0, and firstWeight = 0.25, so the
    /// result is (0.5,0).
    /// </summary>
    private static Point2D Interpolate(double x, double y, GridNode maxMax, GridNode minMax, GridNode maxMin, GridNode minMin)
    {
        double firstX = (maxMax.Position.Y - y) / (maxMax.Position.Y - minMax.Position.Y) * minMax.Warped.X + (y - minMax.Position.Y) / (maxMax.Position.Y - minMax.Position.Y) * maxMax.Warped.X;
        double firstY = (maxMax.Position.Y - y) / (maxMax.Position.Y - minMax.Position.Y) * minMax.Warped.Y + (y - minMax.Position.Y) / (maxMax.Position.Y - minMax.Position.Y) * maxMax.Warped.Y;
        double secondX = (maxMin.Position.Y - y) / (maxMin.Position.Y - minMin.Position.Y) * minMin.Warped.X + (y - minMin.Position.Y) / (maxMin.Position.Y - minMin.Position.Y) * maxMin.Warped.X;
        double secondY = (maxMin.Position.Y - y) / (maxMin.Position.Y - minMin.Position.Y) * minMin.Warped.Y + (y - minMin.Position.Y) / (maxMin.Position.Y - minMin.Position.Y) * maxMin.Warped.Y;
        double firstWeight = ((minMin.Position.X - x) / (minMin.Position.X - minMax.Position.X) + (maxMin.Position.X - x) / (maxMin.Position.X - maxMax.Position.X)) / 2d;
        double secondWeight = ((x - minMax.Position.X) / (minMin.Position.X - minMax.Position.X) + (x - maxMax.Position.X) / (maxMin.Position.X - maxMax.Position.X)) / 2d;
        return new Point2D(firstWeight * firstX + secondWeight * secondX, firstWeight * firstY + secondWeight * secondY);
    }

    /// <summary>
    /// MinX and MaxX hold row indices, while MinY and MaxY hold column indices.
    /// </summary>
    private static CellBounds FindCell(ChangeSet grid, double x, double y, bool inverse)
    {
        double columnLow = 0d;
        double columnHigh = grid.lastIndex - 1d;
        double rowLow = 0d;
        double rowHigh = grid.firstIndex - 1d;
        int row = 0;
        int column = 0;
        GridNode node = default(GridNode);
        GridNode neighbour = default(GridNode);

        // This bisects down column 0 and moves toward higher rows while a node's Y exceeds y. The
        // result is only a starting guess that the walk below refines.
        while (rowLow < rowHigh)
        {
            row = (int)Math.Floor((rowLow + rowHigh) / 2d);
            node = GetNode(grid, row, column, inverse);
            if (node.Position.Y > y)
            {
                rowLow = row + 1;
            }
            else
            {
                rowHigh = row - 1;
            }
        }
        row = (int)Math.Floor((rowLow + rowHigh) / 2d);

        // Bisects the chosen row the same way, using X.
        while (columnLow < columnHigh)
        {
            column = (int)Math.Floor((columnLow + columnHigh) / 2d);
            node = GetNode(grid, row, column, inverse);
            if (node.Position.X > x)
            {
                columnLow = column + 1;
            }
            else
            {
                columnHigh = column - 1;
            }
        }
        column = (int)Math.Floor((columnLow + columnHigh) / 2d);

        CellBounds cell = default(CellBounds);
        node = GetNode(grid, row, column, inverse);
        // Each test checks whether the coordinate lies between the node and one neighbour, and a
        // later match overrides an earlier one. A pair that no test matches keeps the default of
        // 0,0.
        if (column > 0)
        {
            neighbour = GetNode(grid, row, column - 1, inverse);
            if (node.Position.X >= x && x >= neighbour.Position.X || node.Position.X <= x && x <= neighbour.Position.X)
            {
                cell.MinY = column - 1;
                cell.MaxY = column;
            }
        }
        if (column < grid.lastIndex - 1)
        {
            neighbour = GetNode(grid, row, column + 1, inverse);
            if (node.Position.X >= x && x >= neighbour.Position.X || node.Position.X <= x && x <= neighbour.Position.X)
            {
                cell.MinY = column;
                cell.MaxY = column + 1;
            }
        }
        if (row > 0)
        {
            neighbour = GetNode(grid, row - 1, column, inverse);
            if (node.Position.Y >= y && y >= neighbour.Position.Y || node.Position.Y <= y && y <= neighbour.Position.Y)
            {
                cell.MinX = row - 1;
                cell.MaxX = row;
            }
        }
        if (row < grid.firstIndex - 1)
        {
            neighbour = GetNode(grid, row + 1, column, inverse);
            if (node.Position.Y >= y && y >= neighbour.Position.Y || node.Position.Y <= y && y <= neighbour.Position.Y)
            {
                cell.MinX = row;
                cell.MaxX = row + 1;
            }
        }

        Point2D target = new Point2D(x, y);
        // Steps one row or column at a time across whichever edge puts the target on its negative
        // side. The loop stops when all four edges give a non-negative value.
        while (true)
        {
            GridNode maxMax = GetNode(grid, cell.MaxX, cell.MaxY, inverse);
            GridNode minMax = GetNode(grid, cell.MinX, cell.MaxY, inverse);
            GridNode maxMin = GetNode(grid, cell.MaxX, cell.MinY, inverse);
            GridNode minMin = GetNode(grid, cell.MinX, cell.MinY, inverse);
            if (Side(minMax, minMin, target) < 0d)
            {
                cell.MinX--;
                cell.MaxX--;
            }
            else if (Side(minMin, maxMin, target) < 0d)
            {
                cell.MinY--;
                cell.MaxY--;
            }
            else if (Side(maxMin, maxMax, target) < 0d)
            {
                cell.MinX++;
                cell.MaxX++;
            }
            else if (Side(maxMax, minMax, target) < 0d)
            {
                cell.MinY++;
                cell.MaxY++;
            }
            else
            {
                break;
            }
        }
        return cell;
    }

    /// <summary>
    /// Returns Point2D.Cross of the edge vector and the point's offset from the edge's end node.
    /// Its sign drives the cell walk.
    /// </summary>
    private static double Side(GridNode from, GridNode to, Point2D point)
    {
        Point2D edge = from.Position - to.Position;
        Point2D offset = point - to.Position;
        return Point2D.Cross(edge, offset);
    }

    private static GridNode GetNode(ChangeSet grid, int row, int column, bool inverse)
    {
        // Nodes are stored column-major. With firstIndex 4, row 1 in column 2 is element 9.
        BoundingBox box = inverse ? grid.removed[grid.firstIndex * column + row] : grid.added[grid.firstIndex * column + row];
        GridNode node = default(GridNode);
        // A box's Left and Top give the node's position, and its Right and Bottom give the warped
        // value that Interpolate blends.
        node.Warped = new Point2D(box.Right, box.Bottom);
        node.Position = new Point2D(box.Left, box.Top);
        return node;
    }

    private struct GridNode
    {
        public Point2D Warped;
        public Point2D Position;
    }

    private struct CellBounds
    {
        public int MinX;
        public int MinY;
        public int MaxX;
        public int MaxY;
    }
}
