/*
 * Planar geometry on Vector2D lists built from 2D cross products: orientation and crossing tests,
 * line intersection, distances, signed area and point-in-polygon checks. ClassifyPolygons routes a
 * point list to ClassifyEvenOdd or ClassifyWinding. Both use SegmentsIntersect and IsLeftTurn to
 * rate the list against a set of rings as inside, outside or mixed. Rings close by index modulo,
 * and the two Remove methods edit a ring in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// 補助
internal sealed class PolygonMath
{
    // 外積
    public static double Determinant(double a, double b, double c, double d)
    {
        return a * d - b * c;
    }


    // 三点の回転方向判定(左回りならtrue)
    private static bool IsLeftTurn(Vector2D pt3, Vector2D line1, Vector2D line2)
    {
        // True when (line1 - pt3) x (line2 - pt3) > 0, a counterclockwise turn with Y up. The test
        // is strict, so collinear points give false.
        return ((line2.Y - pt3.Y) * (line1.X - pt3.X) > (line1.Y - pt3.Y) * (line2.X - pt3.X));
    }


    // 二次元線分交差判定
    // 線分pt1-pt2と線分pt3-pt4が互いにまたいでいるか
    public static bool SegmentsIntersect(Vector2D pt1, Vector2D pt2, Vector2D pt3, Vector2D pt4)
    {
        // 線分2に対する、線分1の端の位置関係
        if (IsLeftTurn(pt1, pt3, pt4) != IsLeftTurn(pt2, pt3, pt4))
        {
            // 線分1に対する、線分2の端の位置関係
            if (IsLeftTurn(pt1, pt2, pt3) != IsLeftTurn(pt1, pt2, pt4))
            {
                // Each segment's ends lie on opposite sides of the other's line. Because
                // IsLeftTurn is strict, an end lying exactly on the other line counts as the
                // right-hand side.
                return true;
            }
        }

        return false;
    }


    // 交点算出
    // 直線pt1-pt2と直線pt3-pt4の交点
    public static Vector2D LineIntersection(Vector2D pt1, Vector2D pt2, Vector2D pt3, Vector2D pt4)
    {
        // Uses the determinant formula for infinite lines. Parallel lines make the denominator
        // zero, which gives infinity or NaN rather than an exception. Example: (0,0)-(2,2) with
        // (0,2)-(2,0) gives -8/-8 for both coordinates, so (1,1).
        double ap = pt1.X;
        double bp = pt2.X;
        double cp = pt3.X;
        double dp = pt4.X;
        double aq = pt1.Y;
        double bq = pt2.Y;
        double cq = pt3.Y;
        double dq = pt4.Y;

        double x = PolygonMath.Determinant(PolygonMath.Determinant(ap, aq, bp, bq), ap - bp, PolygonMath.Determinant(cp, cq, dp, dq), cp - dp) / PolygonMath.Determinant(ap - bp, aq - bq, cp - dp, cq - dq);
        double y = PolygonMath.Determinant(PolygonMath.Determinant(ap, aq, bp, bq), aq - bq, PolygonMath.Determinant(cp, cq, dp, dq), cq - dq) / PolygonMath.Determinant(ap - bp, aq - bq, cp - dp, cq - dq);

        return new Vector2D(x, y);
    }


    // 二線分の交点(許容値考慮)、交差しない場合はnull
    public static Vector2D? ProjectOntoEdge(Vector2D sor1, Vector2D tar1, Vector2D sor2, Vector2D tar2, double thd)
    {
        // Let r = tar1 - sor1 and u = tar2 - sor2, so qx = u x r. Then tx / qx is the parameter on
        // the first segment and sx / qx the parameter on the second, where the point is taken.
        // Example: (0,0)-(2,0) and (1,-1)-(1,1) with thd 0 give sx = tx = -2 and qx = -4, so the
        // parameter is 0.5 and the point (1,0).
        Vector2D s = tar1 - sor1;
        Vector2D tar = tar2 - sor2;
        Vector2D ssor = sor2 - sor1;

        double sx = ssor.Dot(new Vector2D(-s.Y, s.X));
        double tx = ssor.Dot(new Vector2D(-tar.Y, tar.X));

        double qx = s.Dot(new Vector2D(-tar.Y, tar.X));

        // Both parameters must lie in [thd/|qx|, 1 - thd/|qx|], and the sign of qx sets the
        // direction of the comparisons. With thd > 0, parallel segments (qx = 0) always return
        // null.
        if (qx > 0)
        {
            if ((sx < 0 + thd || sx + thd > qx)) { return null; }
            if ((tx < 0 + thd || tx + thd > qx)) { return null; }
        }
        else
        {
            if ((sx + thd > 0 || sx < qx + thd)) { return null; }
            if ((tx + thd > 0 || tx < qx + thd)) { return null; }
        }


        double ax = sx / qx;
        return sor2 + (tar2 - sor2) * ax;
    }


    // 点と矩形の距離
    public static double DistanceToBox(Vector2D center, Vector2D min, Vector2D max)
    {
        // Each axis contributes zero when center lies within that range. Example: (5,1) against
        // (0,0)-(3,4) gives dx = 2 and dy = 0, so the distance is 2.
        double dx = 0;
        double dy = 0;
        dx = Math.Max(0, Math.Max((min.X - center.X), (center.X - max.X)));
        dy = Math.Max(0, Math.Max((min.Y - center.Y), (center.Y - max.Y)));
        return Math.Sqrt(dx * dx + dy * dy);
    }


    // 交差判定方法で分岐
    public static int ClassifyPolygons(List<Vector2D> po, List<List<Vector2D>> pol, int ope)
    {
        // 交差判定方法 (1:奇偶、それ以外:非ゼロ)
        if (ope == 1)
            return PolygonMath.ClassifyEvenOdd(po, pol);
        else
            return PolygonMath.ClassifyWinding(po, pol);
    }


    // 奇偶判定法
    // 全点が内部で辺と交差しなければ1、全点が外部で辺と交差しなければ-1、それ以外は0
    public static int ClassifyEvenOdd(List<Vector2D> po, List<List<Vector2D>> pol)
    {
        // 半直線の終端とする遠方の点
        Vector2D vPt = new Vector2D(1e+30, 1e+30);
        // 外部(偶数)と内部(奇数)の点の有無
        bool flgInOut = false;
        bool flgOutIn = false;
        // 各点について
        for (int pHa = 0; pHa < po.Count; pHa++)
        {
            // Crossings with the segment to (1e30, 1e30) are counted over every ring together, so
            // a point inside a hole crosses an even number of edges.
            int OnCodnt = 0;
            // 各辺について
            for (int j = 0; j < pol.Count; j++)
                for (int k = 0; k < pol[j].Count; k++)
                {
                    if (PolygonMath.SegmentsIntersect(pol[j][k % pol[j].Count], pol[j][(k + 1) % pol[j].Count], po[pHa%po.Count], vPt))
                    {
                        OnCodnt ++;
                    }
                }
            // Once both an even (outside) and an odd (inside) point have been seen, the list is
            // mixed and 0 returns at once.
            if (OnCodnt % 2 == 0)
            {
                flgInOut = true;
            }
            else
            {
                flgOutIn = true;
            }

            if (flgInOut && flgOutIn)
            {
                return 0;
            }
        }

        // 線要素が多角形の辺と交差するか
        for (int j = 0; j < pol.Count; j++)
        {
            for (int k = 0; k < pol[j].Count; k++)
            {
                // Here po is an open polyline with no edge from its last point back to the first.
                // Any crossing of a ring edge makes the result 0.
                for (int p = 0; p < po.Count - 1; p++)
                {
                    if (PolygonMath.SegmentsIntersect(pol[j][k % pol[j].Count], pol[j][(k + 1) % pol[j].Count], po[p], po[p + 1]))
                    {
                        return 0;
                    }
                }
            }
        }

        if (flgOutIn)
        {
            return 1;
        }
        if (flgInOut)
        {
            return -1;
        }
        // Reached only when po is empty.
        return 0;
    }


    // 非零回転数判定法
    // 全点が内部で辺と交差しなければ1、全点が外部で辺と交差しなければ-1、それ以外は0
    public static int ClassifyWinding(List<Vector2D> po, List<List<Vector2D>> pol)
    {
        // 半直線の終端とする遠方の点
        Vector2D vPt = new Vector2D(1e+30, 1e+30);
        bool flgInOut = false;
        bool flgOutIn = false;
        // 各点について
        for (int pHa = 0; pHa < po.Count; pHa++)
        {
            int OnCodnt = 0;
            // 各辺について
            for (int j = 0; j < pol.Count; j++)
                for (int k = 0; k < pol[j].Count; k++)
                {
                    if (PolygonMath.SegmentsIntersect(pol[j][k % pol[j].Count], pol[j][(k + 1) % pol[j].Count], po[pHa%po.Count], vPt))
                    {
                        // 交差方向による計数
                        if (PolygonMath.IsLeftTurn(po[pHa%po.Count], pol[j][k % pol[j].Count], pol[j][(k + 1) % pol[j].Count]))
                        {
                            // The turn of point, edge start and edge end gives the crossing
                            // direction, so oppositely directed edges cancel and a nonzero sum
                            // means inside.
                            OnCodnt -= 1;
                        }
                        else
                        {
                            OnCodnt += 1;
                        }
                    }
                }
            if (OnCodnt == 0)
            {
                flgInOut = true;
            }
            else
            {
                flgOutIn = true;
            }

            if (flgInOut && flgOutIn)
            {
                return 0;
            }
        }

        // 線要素が多角形の辺と交差するか
        for (int j = 0; j < pol.Count; j++)
        {
            for (int k = 0; k < pol[j].Count; k++)
            {
                for (int p = 0; p < po.Count - 1; p++)
                {
                    if (PolygonMath.SegmentsIntersect(pol[j][k % pol[j].Count], pol[j][(k + 1) % pol[j].Count], po[p], po[p + 1]))
                    {
                        return 0;
                    }
                }
            }
        }

        if (flgOutIn)
        {
            return 1;
        }
        if (flgInOut)
        {
            return -1;
        }
        return 0;
    }


    // 符号付き面積による回転方向の確認
    // 符号付き面積が負(反時計回り)ならtrue
    public static bool IsCounterClockwise(List<Vector2D> list)
    {
        if (SignedArea(list) < 0) { return true; }
        return false;
    }


    // 符号付き面積
    public static double SignedArea(List<Vector2D> po)
    {
        // 英文WIKIを確認
        // https://en.wikipedia.org/wiki/Shoelace_formula
        double Mdl = 0.0;
        for (int p = 0; p < po.Count; p++)
        {
            // This term order is the usual shoelace term negated, so a counterclockwise ring with
            // Y up comes out negative: (0,0), (1,0), (1,1), (0,1) gives -1. An empty list gives 0.
            Mdl += (po[(p + 1) % po.Count].X * po[p].Y) - (po[p].X * po[(p + 1) % po.Count].Y);
        }
        return 0.5 * Mdl;
    }


    // 二直線の交点を求める 
    // 始点, 終点, 始点, 終点
    // 平行の場合はnull
    public static Vector2D? IntersectSegmentPoint(Vector2D a, Vector2D b, Vector2D c, Vector2D d)
    {
        // Only t, the parameter on a-b, is used, and it is not clamped, so the point may lie past
        // either segment's ends.
        Vector2D? t = LineIntersectionParams(a, b, c, d);
        if (t == null)
        {
            return null;
        }
        // 交点のX座標
        double outX = a.X + t.Value.X * (b.X - a.X);
        // 交点のY座標
        double outY = a.Y + t.Value.X * (b.Y - a.Y);

        return new Vector2D(outX, outY);
    }


    // 二直線の交点を求める 
    // 始点, 終点, 始点, 終点
    // 平行の場合はnull
    // 点(t, s)
    public static Vector2D? LineIntersectionParams(Vector2D a, Vector2D b, Vector2D c, Vector2D d)
    {
        double xp = a.X;
        double yp = a.Y;
        double xq = b.X;
        double yq = b.Y;
        double xr = c.X;
        double yr = c.Y;
        double xs = d.X;
        double ys = d.Y;

        // det is (b - a) x (d - c), compared with an absolute limit of 1e-5. Example: a (0,0), b
        // (2,0), c (1,-1), d (1,1) give det 4, t = 0.5 and s = 0.5, so the lines meet at (1,0).
        double det = (ys - yr) * (xq - xp) - (xs - xr) * (yq - yp);
        if (Math.Abs(det) < 0.00001 )
        {
            return null;
        }
        det = 1 / det;
        // 直線1上の交点のパラメータ
        double t = ((xs - xr) * (yp - yr) - (ys - yr) * (xp - xr)) * det;
        // 直線2上の交点のパラメータ
        double s = ((xq - xp) * (yp - yr) - (yq - yp) * (xp - xr)) * det;


        return new Vector2D(t, s);
    }


    // 点と線分の最短距離
    public static double DistanceToSegment(Vector2D sot, Vector2D end, Vector2D tar)
    {
        // Example: for segment (0,0)-(4,0) and tar (2,3), neither end test fires, so the result is
        // |(0,1)·(2,3)| = 3.
        Vector2D v1 = end - sot;
        Vector2D v2 = tar - sot;
        // 始点より外側の場合
        if (v1.Dot(v2) < 0)
        {
            // 始点との距離
            return v2.Length();
        }

        Vector2D v3 = tar - end;
        // 終点より外側の場合
        if (v1.Dot(v3) > 0)
        {
            // 終点との距離
            return v3.Length();
        }

        // 法線ベクトル
        Vector2D nv = new Vector2D(-v1.Y, v1.X);
        nv.Normalize();
        // 線分への垂線の長さ
        return Math.Abs(nv.Dot(v2));
    }



    // 直線からの符号付き距離
    public static double SignedDistanceToLine(Vector2D sot, Vector2D end, Vector2D tar)
    {
        // Positive to the left of the direction from sot to end with Y up: for (0,0)-(4,0), tar
        // (2,3) gives 3 and tar (2,-3) gives -3.
        Vector2D v1 = end - sot;
        v1.Normalize();
        Vector2D v2 = tar - sot;


        // 法線ベクトル
        Vector2D nv = new Vector2D(-v1.Y, v1.X);
        nv.Normalize();
        return nv.Dot(v2);
    }


    // 形状が点を含むかを確認(regionがtrueなら全形状、falseならいずれかの形状)
    public static bool CombinedContainment(Vector2D pt, List<List<Vector2D>> pol, bool region)
    {
        List<Vector2D> poi = null;
        // Seeding with region makes the fold start neutral, true for AND and false for OR. With no
        // rings the result is region itself.
        bool p = region;



        foreach (List<Vector2D> v in pol)
        {
            poi = v;
            if (region)
            {
                p &= PolygonMath.IsPointInPolygonCrossing(pt, poi);
                continue;
            }
            p |= PolygonMath.IsPointInPolygonCrossing(pt, poi);
        }

        return p;
    }


    // 二次元外積
    // ab×ac のz成分
    public static double CrossProduct(Vector2D za, Vector2D zb, Vector2D zc)
    {
        // Positive when zc is left of the line from za to zb with Y up, and zero when the three
        // points are collinear.
        return (zb.X - za.X) * (zc.Y - za.Y) - (zc.X - za.X) * (zb.Y - za.Y);
    }


    // 巻き数
    public static int WindingNumber(Vector2D p, List<Vector2D> vtx)
    {
        // Upward edges with p strictly to their left add 1, and downward edges with p strictly to
        // their right subtract 1. The half-open Y tests count a vertex at p.Y once. Example: p
        // (0.5,0.5) in (0,0), (1,0), (1,1), (0,1): only edge (1,0)-(1,1) counts, so wn = 1.
        int wn = 0;
        int n = vtx.Count;
        for (int i = 0; i < n; ++i)
        {
            // 上向きの辺
            if (vtx[i].Y <= p.Y)
            {
                if (vtx[(i + 1) % n].Y > p.Y)
                {
                    if (PolygonMath.CrossProduct(vtx[i], vtx[(i + 1) % n], p) > 0)
                    {
                        ++wn;
                    }
                }
            }
            else
            {
                // 下向きの辺
                if (vtx[(i + 1) % n].Y <= p.Y)
                {
                    if (PolygonMath.CrossProduct(vtx[i], vtx[(i + 1) % n], p) < 0)
                    {
                        --wn;
                    }
                }
            }
        }
        return wn;
    }


    // 巻き数による内外判定
    public static bool IsPointInPolygon(Vector2D p, List<Vector2D> vtx)
    {
        return PolygonMath.WindingNumber(p, vtx) != 0; // カウントが0以外なら
    }


    // 点から右に伸ばした半直線と辺の交差回数による内外判定(奇数なら内部)
    // https://ja.wikiversity.org/wiki/%E5%A4%9A%E9%9D%A2%E4%BD%93%E3%81%AE%E5%86%85%E5%A4%96%E5%88%A4%E5%AE%9A
    public static bool IsPointInPolygonCrossing(Vector2D q, List<Vector2D> poly)
    {
        int crossings = 0;
        // Testing > at both ends makes the Y check half-open, so a vertex the boundary passes
        // through on the ray's line counts once. An empty or one-point list never straddles and
        // returns false.
        for (int i = 1; i <= poly.Count; i++)
        {
            // 区間なので、Q[i-1]とQ[i]を使用（一番最後はQ[最初]を使うと一周出来る）
            // 辺が点のY座標をまたぐ場合
            if ((poly[i - 1].Y > q.Y) != (poly[i % poly.Count].Y > q.Y))
            {
                // 辺の両端が点より右にある場合
                if ((poly[i - 1].X > q.X) && (poly[i % poly.Count].X > q.X))
                {
                    ++crossings;
                    continue;
                }
                // 辺が点のX座標もまたぐ場合は交点で判定
                else if ((poly[i - 1].X > q.X) != (poly[i % poly.Count].X > q.X))
                {
                    // 水平線との交点
                    Vector2D v1 = PolygonMath.LineIntersection(poly[i - 1], poly[i % poly.Count], new Vector2D(q.X, q.Y), new Vector2D(q.X + 1, q.Y));
                    // 交点が点より右にある場合
                    if (v1.X > q.X)
                    {
                        ++crossings;
                    }
                }
            }
        }
        if (crossings % 2 != 0)
        {
            return true;
        }
        return false;
    }


    // 点の集合から、近接点を削除
    public static void RemoveClosePoints(List<Vector2D> geo, double len)
    {
        // Walks backward and drops each point's successor, wrapping to index 0, when it is nearer
        // than len. In a close run away from the list's end, the first point stays. Example:
        // (0,0), (0.05,0), (1,0), (1,1) with len 0.1 loses (0.05,0).
        for (int i = geo.Count - 1; i >= 0; i--)
        {
            // 距離がしきい値未満の場合は、重複と判定
            if (geo[i].DistanceTo(geo[(i + 1) % geo.Count]) < len)
            {
                geo.RemoveAt((i + 1) % geo.Count);
            }
        }
    }


    // 点の集合から、同一直線上の点を削除
    public static void RemoveCollinearPoints(List<Vector2D> geo, double len)
    {
        // Here len is a tolerance on |cos| of the turn, not a distance, and Abs also removes a
        // point where the path doubles back. Example: (0,0), (1,0), (2,0.001) give cos near
        // 0.9999995, which is removed with len 1e-5.
        for (int i = geo.Count - 1; i >= 0; i--)
        {
            Vector2D g0 = geo[i];
            Vector2D g1 = geo[(i + 1) % geo.Count];
            Vector2D g2 = geo[(i + 2) % geo.Count];

            Vector2D v1 = g1 - g0;
            Vector2D v2 = g2 - g1;
            v1.Normalize();
            v2.Normalize();
            double c = Math.Abs(v1.Dot(v2));

            // 計算誤差を考慮した判定
            if (c < 1 + len && 1 - len < c)
            {
                geo.RemoveAt((i + 1) % geo.Count);
            }
        }
    }
}
