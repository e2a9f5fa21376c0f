/*
 * Keeps a list of closed coordinate paths, with optional per-vertex weights, and runs polygon
 * clipping on them: union, xor, difference, offset and repeated self-simplification. Every
 * constructor fills the paths first and then calls ComputeExtent, because the largest absolute
 * coordinate caps the precision handed to the clipper and offsetter. Each operation returns a new
 * PolygonSet built from the result paths. Resample unions two weighted sets and then weights each
 * output vertex by exact vertex match, else by interpolation along a weighted input edge, else by
 * the nearest weighted vertex.
 */
using System.Collections.Generic;
using System.Linq;
using System;
internal sealed class PolygonSet
{
    /// <summary>
    /// Largest absolute value of either coordinate field across all paths, kept at 1e-09 or more so
    /// the division in ClampPrecision never divides by zero.
    /// </summary>
    private double extent;
    /// <summary>
    /// Outer list parallels paths and inner lists parallel their vertices; it is null when built
    /// without weights and may be shorter than paths, so every reader bounds-checks both indices.
    /// </summary>
    private List<List<double>> weights;
    /// <summary>
    /// Starts empty so the public constructors can add to it; the private constructors replace it
    /// with a result list.
    /// </summary>
    private ReportRowList paths = new ReportRowList(0);
    /// <summary>
    /// Wraps a clipper or offsetter result; the new set carries no weights.
    /// </summary>
    private PolygonSet(ReportRowList paths)
    {
        this.paths = paths;
        ComputeExtent();
    }
    private PolygonSet(ReportRowList paths, List<List<double>> weights)
    {
        this.paths = paths;
        this.weights = weights;
        ComputeExtent();
    }
    /// <summary>
    /// One path holding the contour's points in order.
    /// </summary>
    public PolygonSet(Contour2 contour)
    {
        Path2 path = new Path2(contour.mnh().Count);
        paths.Add(path);
        foreach (Point2D point in contour.mnh())
        {
            path.Add(new Coordinate(point.X, point.Y));
        }
        ComputeExtent();
    }
    /// <summary>
    /// One path per contour; an empty list yields a set with no paths and extent 1e-09.
    /// </summary>
    public PolygonSet(List<Contour2> contours)
    {
        foreach (Contour2 contour in contours)
        {
            Path2 path = new Path2(contour.mnh().Count);
            paths.Add(path);
            foreach (Point2D point in contour.mnh())
            {
                path.Add(new Coordinate(point.X, point.Y));
            }
        }
        ComputeExtent();
    }
    public PolygonSet(List<Point2D> points)
    {
        Path2 path = new Path2(points.Count);
        paths.Add(path);
        foreach (Point2D point in points)
        {
            path.Add(new Coordinate(point.X, point.Y));
        }
        ComputeExtent();
    }
    public PolygonSet(List<List<Point2D>> pointLists)
    {
        foreach (List<Point2D> points in pointLists)
        {
            Path2 path = new Path2(points.Count);
            paths.Add(path);
            foreach (Point2D point in points)
            {
                path.Add(new Coordinate(point.X, point.Y));
            }
        }

        ComputeExtent();
    }
    /// <summary>
    /// The weights are copied, so later edits to the caller's list do not reach this set; their
    /// count is not checked against the points, and readers treat missing entries as absent.
    /// </summary>
    public PolygonSet(List<Point2D> points, List<double> pointWeights)
    {
        Path2 path = new Path2(points.Count);
        paths.Add(path);
        List<double> copy = new List<double>(pointWeights);
        weights = new List<List<double>> { copy };
        foreach (Point2D point in points)
        {
            path.Add(new Coordinate(point.X, point.Y));
        }

        ComputeExtent();
    }
    public int CountPaths()
    {
        return paths.Count();
    }
    private void ComputeExtent()
    {
        // The floor keeps an empty set, or one at the origin, from having zero extent; for
        // example, the single point (-250, 40) gives extent 250.
        extent = 1e-09;
        foreach (Path2 path in paths)
        {
            foreach (Coordinate coordinate in path)
            {
                extent = Math.Max(extent, Math.Abs(coordinate.qso));
                extent = Math.Max(extent, Math.Abs(coordinate.qsp));
            }
        }
    }
    /// <summary>
    /// Returns null when the index is past the end or the path has fewer than 3 vertices.
    /// </summary>
    public Contour2 GetPath(int index)
    {
        if (paths.Count <= index || paths[index].Count < 3)
        {
            return null;
        }
        Contour2 contour = new Contour2();
        foreach (Coordinate coordinate in paths[index])
        {
            contour.mno(new Point2D(coordinate.qso, coordinate.qsp));
        }
        return contour;
    }
    public List<List<Point2D>> ToPointLists()
    {
        List<List<Point2D>> result = new List<List<Point2D>>();
        for (int i = 0; i < paths.Count(); i++)
        {
            result.Add(new List<Point2D>());
            for (int j = 0; j < paths[i].Count(); j++)
            {
                result[i].Add(new Point2D(paths[i][j].qso, paths[i][j].qsp));
            }
        }
        return result;
    }
    /// <summary>
    /// Only 2 gives NonZero; 0, 1 and every other value give EvenOdd.
    /// </summary>
    private static BooleanOp ToFillRule(int fillRule)
    {
        if (fillRule == 0)
        {
            return BooleanOp.EvenOdd;
        }
        if (fillRule == 1)
        {
            return BooleanOp.EvenOdd;
        }
        if (fillRule == 2)
        {
            return BooleanOp.NonZero;
        }
        return BooleanOp.EvenOdd;
    }
    /// <summary>
    /// The limit is the largest integer n with extent times 10^n at most 1e12; extent 250 gives
    /// floor(log10(4e9)) = 9, so a requested 12 becomes 9 while 6 stays 6.
    /// </summary>
    private static int ClampPrecision(PolygonSet set, int precision)
    {
        int limit = (int)Math.Floor(Math.Log10(1e12 / set.extent));
        return Math.Min(precision, limit);
    }
    /// <summary>
    /// Uses the larger extent, so both sets share one precision that suits each.
    /// </summary>
    private static int ClampPrecision(PolygonSet first, PolygonSet second, int precision)
    {
        double maxExtent = Math.Max(first.extent, second.extent);
        int limit = (int)Math.Floor(Math.Log10(1e12 / maxExtent));
        return Math.Min(precision, limit);
    }
    /// <summary>
    /// This set is added as subject with the caller's tree flag and the other as clip without it;
    /// both output lists are filled, and useTree picks which one is returned.
    /// </summary>
    private PolygonSet Execute(PolygonSet other, OperationKind operation, int fillRule, bool useTree, int precision)
    {
        ReportRowList solution = new ReportRowList(0);
        ReportRowList treeSolution = new ReportRowList(0);
        precision = ClampPrecision(this, other, precision);
        Clipper clipper = new Clipper(precision);
        clipper.igb(paths, Orientation.Subject, useTree);
        clipper.igb(other.paths, Orientation.Clip, false);
        clipper.igf(operation, ToFillRule(fillRule), solution, treeSolution);
        if (!useTree)
        {
            return new PolygonSet(solution);
        }
        return new PolygonSet(treeSolution);
    }
    public PolygonSet Union(PolygonSet other, int fillRule, bool useTree, int precision)
    {
        return Execute(other, OperationKind.Union, fillRule, useTree, precision);
    }
    /// <summary>
    /// The union is always run without a tree. The weight lookup is given the other set first, so
    /// on an exact vertex match the other set's weight wins over this one's; each output vertex
    /// gets exactly one weight.
    /// </summary>
    public PolygonSet Resample(PolygonSet other, int fillRule, int precision)
    {
        PolygonSet result = Execute(other, OperationKind.Union, fillRule, false, precision);
        List<(Coordinate, double, Coordinate, double)> segments = new List<(Coordinate, double, Coordinate, double)>();
        CollectSegments(other.paths, other.weights, segments);
        CollectSegments(paths, weights, segments);
        List<List<double>> resultWeights = new List<List<double>>();
        foreach (Path2 path in result.paths)
        {
            List<double> pathWeights = new List<double>(path.Count);
            pathWeights.AddRange(path.Select((Coordinate point) => InterpolateWeight(point, other, this, segments)));
            resultWeights.Add(pathWeights);
        }
        return new PolygonSet(result.paths, resultWeights);
    }
    public PolygonSet Xor(PolygonSet other, int fillRule, bool useTree, int precision)
    {
        return Execute(other, OperationKind.Xor, fillRule, useTree, precision);
    }
    public PolygonSet Difference(PolygonSet other, int fillRule, bool useTree, int precision)
    {
        return Execute(other, OperationKind.Difference, fillRule, useTree, precision);
    }
    public PolygonSet Offset(double distance, int precision, buc joinType, bcd endType)
    {
        precision = ClampPrecision(this, precision);
        return new PolygonSet(Offsetter.rjp(paths, distance, joinType, endType, 2.0, precision));
    }
    /// <summary>
    /// Each pass runs a Difference with a subject only under NonZero fill and feeds the output back
    /// in, stopping when the path count stops changing or reaches one; for example, 5 paths
    /// becoming 3 and then 3 stops after two passes, and an empty set stops after one. Weights are
    /// dropped.
    /// </summary>
    public PolygonSet Simplify(int precision)
    {
        precision = ClampPrecision(this, precision);
        ReportRowList current = paths;
        int previousCount;
        do
        {
            previousCount = current.Count;
            Clipper clipper = new Clipper(precision);
            clipper.igb(current, Orientation.Subject, false);
            ReportRowList solution = new ReportRowList(0);
            clipper.igf(OperationKind.Difference, BooleanOp.NonZero, solution);
            current = solution;
        } while (current.Count != previousCount && current.Count != 1);
        return new PolygonSet(current);
    }
    /// <summary>
    /// A vertex with no matching weight entry gets 0.0.
    /// </summary>
    public List<List<(Point2D, double)>> ToWeightedPoints()
    {
        List<List<(Point2D, double)>> result = new List<List<(Point2D, double)>>();
        for (int i = 0; i < paths.Count; i++)
        {
            List<(Point2D, double)> pathPoints = new List<(Point2D, double)>();
            for (int j = 0; j < paths[i].Count; j++)
            {
                double weight = ((weights != null && i < weights.Count && j < weights[i].Count) ? weights[i][j] : 0.0);
                pathPoints.Add((new Point2D(paths[i][j].qso, paths[i][j].qsp), weight));
            }
            result.Add(pathPoints);
        }
        return result;
    }
    /// <summary>
    /// Edges include the closing one, so 4 vertices give 0-1, 1-2, 2-3 and 3-0; an edge is skipped
    /// if either end lacks a weight, and scanning stops at the first path with no weight list.
    /// </summary>
    private static void CollectSegments(ReportRowList sourcePaths, List<List<double>> sourceWeights, List<(Coordinate, double, Coordinate, double)> segments)
    {
        if (sourceWeights == null)
        {
            return;
        }
        for (int i = 0; i < sourcePaths.Count; i++)
        {
            if (i >= sourceWeights.Count)
            {
                break;
            }
            Path2 path = sourcePaths[i];
            List<double> pathWeights = sourceWeights[i];
            for (int j = 0; j < path.Count; j++)
            {
                int next = (j + 1) % path.Count;
                if (j < pathWeights.Count && next < pathWeights.Count)
                {
                    segments.Add((path[j], pathWeights[j], path[next], pathWeights[next]));
                }
            }
        }
    }
    /// <summary>
    /// Each stage uses tolerance 1e-08; when neither set has weights, every stage finds nothing and
    /// the result is 0.0.
    /// </summary>
    private static double InterpolateWeight(Coordinate point, PolygonSet first, PolygonSet second, List<(Coordinate, double, Coordinate, double)> segments)
    {
        double? exact = FindWeight(point, first.paths, first.weights, second.paths, second.weights, 1E-08);
        if (!exact.HasValue)
        {
            double? onSegment = FindWeightOnSegments(point, segments, 1E-08);
            if (!onSegment.HasValue)
            {
                return NearestWeight(point, first, second);
            }
            return onSegment.Value;
        }
        return exact.Value;
    }
    private static double? FindWeight(Coordinate point, ReportRowList firstPaths, List<List<double>> firstWeights, ReportRowList secondPaths, List<List<double>> secondWeights, double tolerance)
    {
        double? weight = FindWeightIn(point, firstPaths, firstWeights, tolerance);
        if (weight.HasValue)
        {
            return weight;
        }
        return FindWeightIn(point, secondPaths, secondWeights, tolerance);
    }
    /// <summary>
    /// Matches the first vertex, in path order, that lies within tolerance on both axes separately,
    /// so the test region is a square rather than a circle.
    /// </summary>
    private static double? FindWeightIn(Coordinate point, ReportRowList sourcePaths, List<List<double>> sourceWeights, double tolerance)
    {
        if (sourceWeights == null)
        {
            return null;
        }
        for (int i = 0; i < sourcePaths.Count && i < sourceWeights.Count; i++)
        {
            for (int j = 0; j < sourcePaths[i].Count && j < sourceWeights[i].Count; j++)
            {
                if (Math.Abs(sourcePaths[i][j].qso - point.qso) < tolerance && Math.Abs(sourcePaths[i][j].qsp - point.qsp) < tolerance)
                {
                    return sourceWeights[i][j];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// The first segment in list order that accepts the point wins; with end weights 2 and 6 and
    /// position 0.25 the result is 2 + 0.25 × 4 = 3.
    /// </summary>
    private static double? FindWeightOnSegments(Coordinate point, List<(Coordinate, double, Coordinate, double)> segments, double tolerance)
    {
        foreach ((Coordinate, double, Coordinate, double) segment in segments)
        {
            double? position = ProjectOntoSegment(point, segment.Item1, segment.Item3, tolerance);
            if (!position.HasValue)
            {
                continue;
            }
            return segment.Item2 + position.Value * (segment.Item4 - segment.Item2);
        }
        return null;
    }
    /// <summary>
    /// Returns the clamped position along start to end, or null when the segment is shorter than
    /// tolerance, the position falls outside [-tolerance, 1 + tolerance], or the point lies more
    /// than tolerance from the segment; start (0,0), end (10,0) and point (2.5,0) give 25 / 100 =
    /// 0.25.
    /// </summary>
    private static double? ProjectOntoSegment(Coordinate point, Coordinate start, Coordinate end, double tolerance)
    {
        Point2D origin = new Point2D(start.qso, start.qsp);
        Point2D direction = new Point2D(end.qso, end.qsp) - origin;
        double squaredLength = direction.SquaredLength();
        if (squaredLength < tolerance * tolerance)
        {
            return null;
        }
        Point2D relative = new Point2D(point.qso - start.qso, point.qsp - start.qsp);
        double position = relative.Dot(direction) / squaredLength;
        if (position < 0.0 - tolerance || position > 1.0 + tolerance)
        {
            return null;
        }
        Point2D projected = new Point2D(start.qso, start.qsp) + direction * position;
        Point2D target = new Point2D(point.qso, point.qsp);
        if (target.DistanceTo(projected) > tolerance)
        {
            return null;
        }
        return new double?(Math.Max(0.0, Math.Min(1.0, position)));
    }
    /// <summary>
    /// Compares squared distances, which rank points the same as true distances; the strict
    /// comparison keeps the earliest vertex on ties, so the first set wins over the second.
    /// </summary>
    private static double NearestWeight(Coordinate point, PolygonSet first, PolygonSet second)
    {
        double nearestDistance = double.MaxValue;
        double nearestWeight = 0.0;
        UpdateNearest(point, first.paths, first.weights, ref nearestDistance, ref nearestWeight);
        UpdateNearest(point, second.paths, second.weights, ref nearestDistance, ref nearestWeight);
        return nearestWeight;
    }
    private static void UpdateNearest(Coordinate point, ReportRowList sourcePaths, List<List<double>> sourceWeights, ref double nearestDistance, ref double nearestWeight)
    {
        if (sourceWeights == null)
        {
            return;
        }
        for (int i = 0; i < sourcePaths.Count && i < sourceWeights.Count; i++)
        {
            for (int j = 0; j < sourcePaths[i].Count && j < sourceWeights[i].Count; j++)
            {
                double dx = sourcePaths[i][j].qso - point.qso;
                double dy = sourcePaths[i][j].qsp - point.qsp;
                double distance = dx * dx + dy * dy;
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestWeight = sourceWeights[i][j];
                }
            }
        }
    }
}
