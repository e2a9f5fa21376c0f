/*
 * Intersects planes, lines and polygons with planes given as a normal direction and an offset,
 * where a point p lies on the plane when the normal dotted with p equals the offset. Near-parallel
 * cases, whose denominator is within 1e-5 of zero, return false with a default point. Polygon
 * clipping uses the line-plane intersection for each edge that crosses the plane.
 */
using System;

internal sealed class PlaneGeometry {
    public static bool TryIntersectThreePlanes(Plane first, Plane second, Plane third, out Vector3D point) {
        double tolerance = 1E-05;
        point = default(Vector3D);
        Vector3D cross = Vector3D.Cross(second.GetDirection(), third.GetDirection());
        double denominator = Vector3D.Dot(first.GetDirection(), cross);
        if (Math.Abs(denominator) <= tolerance) {
            return false;
        }
        // Each offset is multiplied by the cross product of the other two normals and the sum is
        // divided by the triple product; for planes x=1, y=2, z=3 with unit normals the
        // denominator is 1 and the result is (1, 2, 3).
        denominator = 1.0 / denominator;
        point.X = first.offset * cross.X * denominator;
        point.Y = first.offset * cross.Y * denominator;
        point.Z = first.offset * cross.Z * denominator;
        Vector3D.CrossInto(third.GetDirection(), first.GetDirection(), ref cross);
        point.X += second.offset * cross.X * denominator;
        point.Y += second.offset * cross.Y * denominator;
        point.Z += second.offset * cross.Z * denominator;
        Vector3D.CrossInto(first.GetDirection(), second.GetDirection(), ref cross);
        point.X += third.offset * cross.X * denominator;
        point.Y += third.offset * cross.Y * denominator;
        point.Z += third.offset * cross.Z * denominator;
        return true;
    }

    public static bool TryIntersectLineWithPlane(Vector3D direction, Vector3D origin, Plane plane, out Vector3D point) {
        double denominator = Vector3D.Dot(direction, plane.GetDirection());
        if (Math.Abs(denominator) <= 1E-05) {
            point = default(Vector3D);
            return false;
        }
        // Solves for t in origin + t*direction on the plane: origin (0,0,0), direction (0,0,1) and
        // plane z=5 give t=5 and the point (0,0,5).
        double value = (plane.offset - origin.Dot(plane.GetDirection())) / denominator;
        point = origin + direction * value;
        return true;
    }

    public static System.Collections.Generic.List<Vector3D> ClipPolygonToPlane(System.Collections.Generic.List<Vector3D> polygon, Plane plane) {
        System.Collections.Generic.List<Vector3D> list = new System.Collections.Generic.List<Vector3D>();
        for (int i = 0; i < polygon.Count; i++) {
            Vector3D current = polygon[i];
            Vector3D next = polygon[(i + 1) % polygon.Count];
            Vector3D edge = next - current;
            edge.Normalize();
            double currentDistance = plane.GetDirection().Dot(current);
            double nextDistance = plane.GetDirection().Dot(next);
            Vector3D intersection;
            // The side below the offset is kept: an inside-to-inside edge adds its end, an
            // outgoing edge adds the crossing, an incoming edge adds the crossing then its end,
            // and an outside edge adds nothing.
            if (currentDistance < plane.offset) {
                if (nextDistance < plane.offset) {
                    list.Add(next);
                } else if (TryIntersectLineWithPlane(edge, current, plane, out intersection)) {
                    list.Add(intersection);
                }
            } else if (nextDistance < plane.offset) {
                if (TryIntersectLineWithPlane(edge, current, plane, out intersection)) {
                    list.Add(intersection);
                }
                list.Add(next);
            }
        }
        return list;
    }
}
