/*
 * Turns six clipping planes of a box comment into the box's eight corner points. Planes are first
 * paired with a parallel partner, giving three opposite-face pairs. Every choice of one plane from
 * each pair is then checked for mutual right angles and intersected to give a corner. A count or
 * angle failure returns false, while a degenerate three-plane intersection throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Comments.Models;

internal static class BoxCornerExtractor
{
    /// <summary>
    /// Wrapper that turns both failure cases into exceptions instead of a false result, so callers
    /// get a point or an Exception.
    /// </summary>
    private static Vector3D IntersectPlanes(List<Plane> list)
    {
        var planes = list;
        if (planes.Count != 3) {
            throw new Exception(string.Format(ResourceStrings.LookupString(-337364535), planes.Count));
        }
        Vector3D p;
        if (!BoxCornerExtractor.TryIntersect(planes[0], planes[1], planes[2], out p)) {
            throw new Exception(ResourceStrings.LookupString(-337364984));
        }
        return p;
    }

    /// <summary>
    /// Solves three plane equations, each taken as direction·x + offset = 0, using the triple
    /// product of the directions as the denominator. Example: planes x=1, y=2, z=3 have axis
    /// directions with offsets -1, -2, -3; the denominator is 1 and the numerator sums to (1, 2,
    /// 3).
    /// </summary>
    private static bool TryIntersect(Plane v1, Plane v2, Plane v3, out Vector3D p)
    {
        double denominator = Vector3D.Dot(Vector3D.Cross(v1.GetDirection(), v2.GetDirection()), v3.GetDirection());
        // Near-zero triple product means two or more directions are parallel or all three lie in
        // one plane, so there is no single meeting point.
        if (Math.Abs(denominator) < 9.9999997473787516E-05) {
            p = Vector3D.Zero();
            return false;
        }
        p = UnitConversion.Scale3(-(v1.offset * Vector3D.Cross(v2.GetDirection(), v3.GetDirection())) - v2.offset * Vector3D.Cross(v3.GetDirection(), v1.GetDirection()) - v3.offset * Vector3D.Cross(v1.GetDirection(), v2.GetDirection()), 1d / denominator);
        return true;
    }

    /// <summary>
    /// Returns false unless exactly six planes form three parallel pairs and each chosen corner
    /// triple is mutually perpendicular within 0.001. On a false return, points may already hold
    /// corners computed before the failure.
    /// </summary>
    public static bool TryGetBoxCorners(
      List<BoxCommentLocationModelClippingPlane> modelClippingPlaneModels,
      out List<Vector3D> points)
    {
      List<BoxCommentLocationModelClippingPlane> commentLocationModelClippingPlaneList = modelClippingPlaneModels;
      points = new List<Vector3D>();
      if (commentLocationModelClippingPlaneList.Count != 6)
        return false;
      List<(int index, int addition)> source = new List<(int index, int addition)>();
      for (int index1 = 0; index1 < commentLocationModelClippingPlaneList.Count; ++index1)
      {
        BoxCommentLocationModelClippingPlane plane1 = commentLocationModelClippingPlaneList[index1];
        // Takes the last other plane whose direction is parallel within 0.001; with several
        // candidates, the later one in the list wins.
        BoxCommentLocationModelClippingPlane plane2 = commentLocationModelClippingPlaneList.Where<BoxCommentLocationModelClippingPlane>((Func<BoxCommentLocationModelClippingPlane, bool>) (added => added != plane1)).LastOrDefault<BoxCommentLocationModelClippingPlane>((Func<BoxCommentLocationModelClippingPlane, bool>) (added => Rotation.AreParallel(added.Direction, plane1.Direction, 0.001)));
        if (plane2 == null)
        {
          Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337364919), plane1.Location, plane1.Direction), null);
          return false;
        }
        // A pair is skipped if an earlier pair's index equals either this plane or its partner, so
        // the pair found from index 0 to 3 is not added again from index 3.
        if (!source.Any<(int index, int addition)>((Func<(int index, int addition), bool>) (tuple =>
        {
          int recordedIndex = tuple.index;
          int currentIndex = index1;
          if (recordedIndex == currentIndex)
            return true;
          int recordedIndexForOpposite = tuple.index;
          int oppositeIndex = commentLocationModelClippingPlaneList.IndexOf(plane2);
          return recordedIndexForOpposite == oppositeIndex;
        })))
          source.Add(new ValueTuple<int, int>(index1, commentLocationModelClippingPlaneList.IndexOf(plane2)));
      }
      // Anything other than three pairs means the planes do not split into three opposite faces.
      if (source.Count != 3)
      {
        Logger.LogError(string.Format(ResourceStrings.LookupString(-337364744), source.Count), null);
        return false;
      }
      // The eight triples pick index or addition from each of the three pairs like the bits of
      // 0–7, with the first pair as the highest bit. source[source.Count - 2] is the middle pair
      // because Count is 3 here.
      foreach (List<int> cornerPlaneIndices in new List<List<int>>()
      {
        new List<int>()
        {
          source.First().index,
          source[source.Count - 2].index,
          source.Last().index
        },
        new List<int>()
        {
          source.First().index,
          source[source.Count - 2].index,
          source.Last().addition
        },
        new List<int>()
        {
          source.First().index,
          source[source.Count - 2].addition,
          source.Last().index
        },
        new List<int>()
        {
          source.First().index,
          source[source.Count - 2].addition,
          source.Last().addition
        },
        new List<int>()
        {
          source.First().addition,
          source[source.Count - 2].index,
          source.Last().index
        },
        new List<int>()
        {
          source.First().addition,
          source[source.Count - 2].index,
          source.Last().addition
        },
        new List<int>()
        {
          source.First().addition,
          source[source.Count - 2].addition,
          source.Last().index
        },
        new List<int>()
        {
          source.First().addition,
          source[source.Count - 2].addition,
          source.Last().addition
        }
      })
      {
        List<Plane> planeList = new List<Plane>();
        foreach (int index in cornerPlaneIndices)
        {
          Plane plane = Rotation.ComputeAngleAxis(commentLocationModelClippingPlaneList[index].Direction, commentLocationModelClippingPlaneList[index].Location);
          planeList.Add(plane);
        }
        // Each plane in the triple must be at a right angle to the other two within 0.001; one
        // failing triple aborts the whole extraction.
        for (int index1 = 0; index1 < planeList.Count; ++index1)
        {
          List<Plane> otherPlanes = new List<Plane>(planeList);
          otherPlanes.Remove(planeList[index1]);
          foreach (Plane plane in otherPlanes)
          {
            if (!Rotation.IsRightAngle(planeList[index1].GetDirection(), plane.GetDirection(), 0.001))
            {
              Logger.LogError(ResourceStrings.LookupString(-337364162), null);
              return false;
            }
          }
        }
        // Corners are appended in the same order as the triples above.
        Vector3D point = BoxCornerExtractor.IntersectPlanes(planeList);
        points.Add(point);
      }
      return true;
    }
}
