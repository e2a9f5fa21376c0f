/*
 * Computes the eight corner points of a box bounded by six clipping planes. TryBuildBoxCorners
 * first groups the planes into three pairs of parallel faces. It then turns each choice of one
 * face per pair into a Plane, checks that the three are mutually perpendicular, and hands them to
 * GetIntersectionPoint, which relies on TryIntersectPlanes to solve for the shared point. A
 * failure in pairing or perpendicularity returns false, while a degenerate intersection throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Comments.Models;
internal static class ClippingPlaneSolver
{
    private static Vector32 GetIntersectionPoint(List<Plane> planes)
    {
        // Exactly three planes are needed to fix a single point; any other count throws with the
        // count in the message.
        if (planes.Count != 3)
        {
            throw new Exception(string.Format(StringPool.GetString(744420075), planes.Count));
        }
        Vector32 point;
        if (!TryIntersectPlanes(planes[0], planes[1], planes[2], out point))
        {
            throw new Exception(StringPool.GetString(744420138));
        }
        return point;
    }
    private static bool TryIntersectPlanes(Plane v1, Plane v2, Plane v3, out Vector32 point)
    {
        // The scalar triple product of the normals is the determinant of the system; a value near
        // zero means the normals are nearly dependent, so no single intersection point exists.
        double num = Vector32.Dot(Vector32.Cross(v1.GetNormal(), v2.GetNormal()), v3.GetNormal());
        if (Math.Abs(num) < 9.999999747378752E-05)
        {
            point = Vector32.Zero();
            return false;
        }
        // Solves n·x + Offset = 0 for all three planes at once: each offset weights the cross
        // product of the other two normals, and the sum is scaled by 1/num. Example: normals along
        // X, Y and Z with offsets -1, -2 and -3 give num 1 and the point (1, 2, 3).
        point = UnitConversion.ScaleVector(-(v1.Offset * Vector32.Cross(v2.GetNormal(), v3.GetNormal())) - v2.Offset * Vector32.Cross(v3.GetNormal(), v1.GetNormal()) - v3.Offset * Vector32.Cross(v1.GetNormal(), v2.GetNormal()), 1.0 / num);
        return true;
    }
    public static bool TryBuildBoxCorners(List<BoxCommentLocationModelClippingPlane> planes, out List<Vector32> vertices)
    {
        vertices = new List<Vector32>();
        // A box has six faces; any other count fails without logging.
        if (planes.Count != 6)
        {
            return false;
        }
        List<ValueTuple<int, int>> pairs = new List<ValueTuple<int, int>>();
        for (int i = 0; i < planes.Count; i++)
        {
            BoxCommentLocationModelClippingPlane firstPlane = planes[i];
            // The partner is the last other plane whose direction is parallel to this one within
            // 0.001.
            BoxCommentLocationModelClippingPlane matchedPlane = planes.Where((BoxCommentLocationModelClippingPlane plane) => plane != firstPlane).LastOrDefault((BoxCommentLocationModelClippingPlane plane) => VectorGeometry.IsParallel(plane.Direction, firstPlane.Direction, 0.001));
            if (matchedPlane == null)
            {
                Logger.LogInfo(string.Format(StringPool.GetString(744420203), firstPlane.Location, firstPlane.Direction), null);
                return false;
            }
            // After (0, 1) is stored, plane 1 finds partner 0, and both indices are checked
            // against first entries only, so the reversed pair (1, 0) is skipped.
            if (!pairs.Any((ValueTuple<int, int> pair) => pair.Item1 == i || pair.Item1 == planes.IndexOf(matchedPlane)))
            {
                pairs.Add((i, planes.IndexOf(matchedPlane)));
            }
        }
        // Anything but three distinct pairs cannot describe a box.
        if (pairs.Count != 3)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744420314), pairs.Count), null);
            return false;
        }
        // Choosing one face from each of the three pairs gives 2×2×2 = 8 combinations, one per
        // corner. With three pairs, pairs[pairs.Count - 2] is the middle pair.
        List<List<int>> combinations = new List<List<int>>
        {
            new List<int> { pairs.First().Item1, pairs[pairs.Count - 2].Item1, pairs.Last().Item1 },
            new List<int> { pairs.First().Item1, pairs[pairs.Count - 2].Item1, pairs.Last().Item2 },
            new List<int> { pairs.First().Item1, pairs[pairs.Count - 2].Item2, pairs.Last().Item1 },
            new List<int> { pairs.First().Item1, pairs[pairs.Count - 2].Item2, pairs.Last().Item2 },
            new List<int> { pairs.First().Item2, pairs[pairs.Count - 2].Item1, pairs.Last().Item1 },
            new List<int> { pairs.First().Item2, pairs[pairs.Count - 2].Item1, pairs.Last().Item2 },
            new List<int> { pairs.First().Item2, pairs[pairs.Count - 2].Item2, pairs.Last().Item1 },
            new List<int> { pairs.First().Item2, pairs[pairs.Count - 2].Item2, pairs.Last().Item2 }
        };
        foreach (List<int> combination in combinations)
        {
            List<Plane> selectedPlanes = new List<Plane>();
            foreach (int index in combination)
            {
                Plane plane = VectorGeometry.GetRotationResult(planes[index].Direction, planes[index].Location);
                selectedPlanes.Add(plane);
            }
            // Every face in the chosen triple must be perpendicular to both others within 0.001.
            // One failure stops the build with false, and vertices keeps any corners already
            // added.
            for (int i = 0; i < selectedPlanes.Count; i++)
            {
                List<Plane> otherPlanes = new List<Plane>(selectedPlanes);
                otherPlanes.Remove(selectedPlanes[i]);
                foreach (Plane otherPlane in otherPlanes)
                {
                    if (!VectorGeometry.IsRightAngle(selectedPlanes[i].GetNormal(), otherPlane.GetNormal(), 0.001))
                    {
                        Logger.LogFatal(StringPool.GetString(744419356), null);
                        return false;
                    }
                }
            }
            // Corners are added in combination order, so the first four all lie on the first face
            // of the first pair.
            vertices.Add(GetIntersectionPoint(selectedPlanes));
        }
        return true;
    }
}
