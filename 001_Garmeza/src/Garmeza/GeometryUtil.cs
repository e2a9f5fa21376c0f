/*
 * Finds where a segment, or the circle through an arc's start point, meets the four edges of an
 * axis-aligned box. Segment hits come from IntersectLine on each edge's infinite line, and a hit
 * is kept only if it lies on both the edge and the segment. Circle hits come from one quadratic
 * per edge in CircleSegmentIntersections.
 */
using System;
using System.Collections.Generic;

// 交差判定計算補助箇所
internal sealed class GeometryUtil
{
    // 指定範囲と交差する辺の交点を抽出
    public static List<Vector2D> SegmentRectIntersections(BoundingBox2 pv, Segment line)
    {
        // Each edge is a*x + b*y = c scaled by the box width or height; the bottom edge is 0*x +
        // w*y = w*Min.Y, that is y = Min.Y. A zero width zeroes a and b for both horizontal edges,
        // so IntersectLine returns null for them; a zero height does the same for the vertical
        // edges.
        List<Vector2D> pol = new List<Vector2D>();

        // 辺1と線の二次元交点
        Vector2D? solo = GeometryUtil.IntersectLine(line, 0, pv.Max.X - pv.Min.X, (pv.Max.X - pv.Min.X) * pv.Min.Y);
        // The hit lies on an infinite line, so it is checked against the edge's X range first and
        // then against the segment's extent.
        if (solo != null && pv.Min.X <= solo.Value.X && solo.Value.X <= pv.Max.X)
            if (GeometryUtil.IsWithinSegmentBounds(line, solo.Value))
                pol.Add(solo.Value);
        // 辺3と線の二次元交点
        solo = GeometryUtil.IntersectLine(line, 0, pv.Max.X - pv.Min.X, (pv.Max.X - pv.Min.X) * pv.Max.Y);
        if (solo != null && pv.Min.X <= solo.Value.X && solo.Value.X <= pv.Max.X)
            if (GeometryUtil.IsWithinSegmentBounds(line, solo.Value))
                pol.Add(solo.Value);
        // 辺2と線の二次元交点
        solo = GeometryUtil.IntersectLine(line, pv.Max.Y - pv.Min.Y, 0, (pv.Max.Y - pv.Min.Y) * pv.Min.X);
        if (solo != null && pv.Min.Y <= solo.Value.Y && solo.Value.Y <= pv.Max.Y)
            if (GeometryUtil.IsWithinSegmentBounds(line, solo.Value))
                pol.Add(solo.Value);
        // 辺4と線の二次元交点
        solo = GeometryUtil.IntersectLine(line, pv.Max.Y - pv.Min.Y, 0, (pv.Max.Y - pv.Min.Y) * pv.Max.X);
        if (solo != null && pv.Min.Y <= solo.Value.Y && solo.Value.Y <= pv.Max.Y)
            if (GeometryUtil.IsWithinSegmentBounds(line, solo.Value))
                pol.Add(solo.Value);

        return pol;
    }


    // 指定範囲と交差する辺の交点を抽出
    public static List<Vector2D> SegmentEdgeIntersections(BoundingBox2 pv, CircularArc arc)
    {
        // 交点を格納
        List<Vector2D> pol = new List<Vector2D>();

        // The radius is the distance from start point to centre, and no sweep range is checked.
        // The edges start at Min, Min, (Min.X, Max.Y) and (Max.X, Min.Y) and run along +X or +Y.
        pol.AddRange(GeometryUtil.CircleSegmentIntersections(arc.StartPoint, arc.Center, pv.Min.X, pv.Min.Y, pv.Max.X - pv.Min.X, 0));
        pol.AddRange(GeometryUtil.CircleSegmentIntersections(arc.StartPoint, arc.Center, pv.Min.X, pv.Min.Y, 0, pv.Max.Y - pv.Min.Y));

        pol.AddRange(GeometryUtil.CircleSegmentIntersections(arc.StartPoint, arc.Center, pv.Min.X, pv.Max.Y, pv.Max.X - pv.Min.X, 0));
        pol.AddRange(GeometryUtil.CircleSegmentIntersections(arc.StartPoint, arc.Center, pv.Max.X, pv.Min.Y, 0, pv.Max.Y - pv.Min.Y));

        return pol;
    }


    // 点が線分の範囲内にあるかを判定
    private static bool IsWithinSegmentBounds(Segment line, Vector2D pt)
    {
        // X方向の範囲
        if ((line.Start.X <= pt.X && pt.X <= line.End.X) || (line.End.X <= pt.X && pt.X <= line.Start.X))
        {
            if (line.Start.Y <= pt.Y && pt.Y <= line.End.Y)
            {
                return true;
            }
            else if (line.End.Y <= pt.Y && pt.Y <= line.Start.Y)
            {
                return true;
            }
        }

        return false;
    }


    // 線と直線(a*x + b*y = c)の二次元交点
    private static Vector2D? IntersectLine(Segment line, double a, double b, double c)
    {
        // The segment's line is s1*x + t1*y = u1, and together with a*x + b*y = c it is solved by
        // Cramer's rule over u2. Example: (0,0)-(2,2) against 0*x + 4*y = 4 gives s1 = 2, t1 = -2,
        // u1 = 0, u2 = 8, so the point is (1,1).
        double s1 = line.End.Y - line.Start.Y;
        double t1 = line.Start.X - line.End.X;
        double u1 = s1 * line.Start.X + t1 * line.Start.Y;
        double u2 = s1 * b - a * t1;

        // 平行の場合は交点なし
        if (u2 == 0)
        {
            return null;
        }

        double x3 = Math.Round((b * u1 - t1 * c) / u2, 10);
        double y3 = Math.Round((s1 * c - a * u1) / u2, 10);

        return new Vector2D(x3, y3);
    }


    // 円と線
    private static List<Vector2D> CircleSegmentIntersections(Vector2D p, Vector2D q, double wx, double wy, double vx, double vy)
    {
        // Solves |w + t*v - q|^2 = r^2 as A*t^2 + B*t + C = 0 and keeps roots with t in [0, 1].
        // Example: q (0,0), r 1, w (-2,0), v (4,0) give A = 16, B = -16, C = 3, D = 64, so t =
        // 0.75 then 0.25, with points (1,0) and (-1,0).
        List<Vector2D> res = new List<Vector2D>();

        // 円の半径
        double r = Math.Sqrt((p.X - q.X) * (p.X - q.X) + (p.Y - q.Y) * (p.Y - q.Y));  // 半径r
        double A = vx * vx + vy * vy;
        double B = 2 * (vx * (wx - q.X) + vy * (wy - q.Y));
        double C = (wx - q.X) * (wx - q.X) + (wy - q.Y) * (wy - q.Y) - r * r;
        double D = B * B - 4 * A * C;

        // t値
        double tx;

        // 判別式
        if (D == 0)
        {
            // 接する場合
            tx = -B / (2 * A);
            // Only an exactly zero discriminant counts as tangent. A zero-length edge makes A and
            // B zero, so tx is NaN and nothing is added.
            if (0 <= tx && tx <= 1)
            {
                res.Add(new Vector2D(wx + vx * tx, wy + vy * tx));
            }
        }
        else if (D > 0)
        {
            double a = Math.Sqrt(D);

            tx = (-B + a) / (2 * A);
            if (0 <= tx && tx <= 1)
            {
                res.Add(new Vector2D(wx + vx * tx, wy + vy * tx));
            }

            tx = (-B - a) / (2 * A);
            if (0 <= tx && tx <= 1)
            {
                res.Add(new Vector2D(wx + vx * tx, wy + vy * tx));
            }
        }

        return res;
    }
}
