/*
 * Converts parsed shape data into renderable elements. ArcBuilder turns an arc given by a start
 * point, radii, rotation, large-arc and sweep flags and an end delta into a center and two angles,
 * which it can either sample into points or emit as one ArcElement. LabelBuilder stores text
 * attributes and a clip outline for a LabelElement. PathBuilder emits one PolylineElement from its
 * paths, grouping filled paths by overlapping bounding boxes, and can clip paths against polygons
 * or a rectangle. Each Render appends to the caller's element list with the given order and layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ShapeFactory
{
  private sealed partial class ArcBuilder : ElementBase
  {
    public ArcBuilder(GeoPoint start, GeoPoint radii, double rotation, bool largeArc, bool sweep, GeoPoint delta, int id) : base(id)
    {
      // Both Y values are negated so the solve runs with the axis flipped; the computed center is
      // flipped back at the end.
      start.Y *= -1d;
      delta.Y *= -1d;
      this.rotation = rotation;
      this.sweep = sweep;
      var chord = delta.Negated;
      // The chord is rotated into the ellipse's own axes and divided by twice each radius, which
      // maps it onto a unit circle where half its length is the sine of half the swept angle.
      chord.Rotate(-this.rotation);
      chord.X /= 2d * radii.X;
      chord.Y /= 2d * radii.Y;
      // Clamping keeps Asin in its domain when the radii are too small for the chord. Each axis is
      // clamped on its own, so with both components at 1 the length is about 1.414, and the Min
      // below still caps it.
      if (chord.X > 1d)
        chord.X = 1d;
      if (chord.X < -1d)
        chord.X = -1d;
      if (chord.Y > 1d)
        chord.Y = 1d;
      if (chord.Y < -1d)
        chord.Y = -1d;
      var direction = Math.Atan2(-chord.X, chord.Y);
      var halfAngle = Math.Asin(Math.Min(1d, chord.Length()));
      // A large arc takes the complementary span of 2π minus twice halfAngle instead of twice
      // halfAngle.
      if (largeArc)
      {
        this.startAngle = direction - Math.PI + halfAngle;
        this.endAngle = direction + Math.PI - halfAngle;
      }
      else
      {
        this.startAngle = direction - halfAngle;
        this.endAngle = direction + halfAngle;
      }

      this.radiusX = radii.X;
      this.radiusY = radii.Y;
      // The start point sits at startAngle on the rotated ellipse, so subtracting that offset
      // gives the center.
      var startOffset = new GeoPoint(radii.X * Math.Cos(this.startAngle), radii.Y * Math.Sin(this.startAngle));
      startOffset.Rotate(this.rotation);
      this.center = start - startOffset;
      this.center.Y *= -1d;
    }

    public void AddArcPoints(List<GeoPoint> points, bool hasStart)
    {
      var angle = this.startAngle;
      var end = this.endAngle;
      // Angles are mirrored with π minus angle, and the offsets below are negated, to match the
      // flipped axis used when the angles were solved.
      angle = Math.PI - angle;
      end = Math.PI - end;
      // With sweep set, a full turn is added to the end so the walk runs the other way round the
      // ellipse.
      if (this.sweep)
        end += 2d * Math.PI;
      var localX = Math.Cos(angle) * this.radiusX;
      var localY = Math.Sin(angle) * this.radiusY;
      var cos = Math.Cos(this.rotation);
      var sin = Math.Sin(this.rotation);
      GeoPoint offset;
      offset.X = -(cos * localX + sin * localY);
      offset.Y = -(cos * localY - sin * localX);
      var direction = Math.Sign(end - angle);
      // The walk moves in 0.15 radian steps toward end. From 0 to 0.4 it visits 0.15 and 0.3, then
      // overshoots to 0.45, which is pulled back to 0.4.
      var step = 0.15 * direction;
      while (direction == Math.Sign(end - angle))
      {
        // The first point is added only when the caller's list does not already end at this arc's
        // start. Each later step adds exactly one point.
        if (!hasStart)
          points.Add(this.center + offset);
        hasStart = true;
        angle += step;
        if (direction != Math.Sign(end - angle))
          angle = end;
        localX = Math.Cos(angle) * this.radiusX;
        localY = Math.Sin(angle) * this.radiusY;
        offset.X = -(cos * localX + sin * localY);
        offset.Y = -(cos * localY - sin * localX);
        points.Add(this.center + offset);
      }
    }

    public override void Render(List<Element> elements, int order, int layer)
    {
      var from = this.startAngle;
      var to = this.endAngle;
      // With sweep set, the start and end angles are passed in swapped order.
      if (this.sweep)
      {
        from = this.endAngle;
        to = this.startAngle;
      }

      elements.Add(new ArcElement(this.center, this.rotation, this.radiusX, this.radiusY, from, to, order, layer));
    }
  }

  private sealed partial class LabelBuilder : ElementBase
  {
    public LabelBuilder(GeoPoint position, float fontSize, float textWidth, float angle, LabelElement.LabelStyle style, int id, string text, bool bold, bool italic, bool underline,
      string fontFamily, Shape shape, string tag, byte[] fontData, int fontIndex) : base(id)
    {
      this.text = text;
      this.bold = bold;
      this.italic = italic;
      this.underline = underline;
      this.fontFamily = fontFamily;
      this.position = position;
      this.fontSize = fontSize;
      this.textWidth = textWidth;
      this.angle = angle;
      this.elementId = id;
      this.style = style;
      this.fontData = fontData;
      this.fontIndex = fontIndex;
      this.shape = shape;
      // Rectangular clip bounds take priority over clip paths. With neither set, clipPaths keeps
      // its default.
      if (shape.ClipBounds != null)
      {
        // The bounds are widened by 1 unit on every side and written as a closed ring of five
        // points, with the first corner repeated.
        var frame = new Bounds(new GeoPoint(shape.ClipBounds.Min.X - 1d, shape.ClipBounds.Min.Y - 1d),
          new GeoPoint(shape.ClipBounds.Max.X + 1d, shape.ClipBounds.Max.Y + 1d));
        this.clipPaths = new List<List<GeoPoint>>
        {
          new List<GeoPoint> { frame.Min, new GeoPoint(frame.Max.X, frame.Min.Y), frame.Max, new GeoPoint(frame.Min.X, frame.Max.Y), frame.Min }
        };
      }
      else
      {
        if (shape.ClipPaths != null)
          this.clipPaths = shape.ClipPaths;
      }
    }

    public override void Render(List<Element> elements, int order, int layer)
    {
      // The constructor's style flags are passed as false and the real values are set afterwards.
      var label = new LabelElement(this.position, this.fontSize, this.textWidth, this.style, order, this.fontFamily, layer, this.text, false,
        false, false, false, 1f, 0f, 0f, null, null);
      label.Bold = this.bold;
      label.Italic = this.italic;
      label.Underline = this.underline;
      label.Rotation = this.angle;
      label.ClipPaths = this.clipPaths;
      elements.Add(label);
    }
  }

  public sealed partial class PathBuilder : ElementBase
  {
    public override void Render(List<Element> elements, int order, int layer)
    {
      // Nothing is emitted when there are no paths.
      if (this.paths.Count > 0)
      {
        var groups = new List<PathGroup>();

        // Paths are grouped only when a fill colour is set. Otherwise groups stays empty and all
        // paths are added in a single call.
        if (this.fillColor.HasValue)
          groups = this.GroupByOverlap(this.paths);
        var fill = this.fillColor.HasValue ? this.fillColor.Value : 0;
        // A stroke-only path uses its stroke colour as the fill value. When neither colour is set,
        // both are 0.
        if (this.strokeColor.HasValue)
          if (!this.fillColor.HasValue)
            fill = this.strokeColor.Value;
        var polyline = new PolylineElement(this.strokeColor.HasValue ? this.strokeColor.Value : 0, fill,
          this.strokeWidth.HasValue ? this.strokeWidth.Value : 0d, layer, this.tag, false,
          default(uint?));
        if (this.dashes.Count > 0)
          polyline.Dashes = this.dashes;
        if (groups.Count > 0)
        {
          for (var i = 0; i < groups.Count;
               i++)
            polyline.AddPaths(groups[i].Paths, this.strokeColor.HasValue || (!this.strokeColor.HasValue && !this.fillColor.HasValue), this.fillColor.HasValue);
        }
        else
        {
          polyline.AddPaths(this.paths, this.strokeColor.HasValue || (!this.strokeColor.HasValue && !this.fillColor.HasValue), this.fillColor.HasValue);
        }

        elements.Add(polyline);
      }
    }

    /// <summary>
    /// Greedy grouping: each path joins the first group whose area it touches, and that area then
    /// grows to cover it. Groups that come to overlap later are not merged, so with A and B
    /// disjoint, a C touching both joins only A's group.
    /// </summary>
    private List<PathGroup> GroupByOverlap(List<List<GeoPoint>> sourcePaths)
    {
      var pathBounds = new List<Bounds>();
      int i;
      Bounds bounds;
      // Bounds are taken from this.paths but paired by index with sourcePaths, so both lists are
      // expected to line up.
      for (i = 0; i < this.paths.Count; i++)
      {
        bounds = new Bounds();
        foreach (var point in this.paths[i])
          bounds.Include(point);
        pathBounds.Add(bounds);
      }

      var groups = new List<PathGroup>();
      for (var p = 0; p < pathBounds.Count; p++)
      {
        var merged = false;
        for (var g = 0; g < groups.Count; g++)
          if (pathBounds[p].Intersects(groups[g].Area))
          {
            merged = true;
            groups[g].Area.Include(pathBounds[p].Min);
            groups[g].Area.Include(pathBounds[p].Max);
            groups[g].Paths.Add(sourcePaths[p]);
            break;
          }

        if (!merged)
          groups.Add(new PathGroup(pathBounds[p], sourcePaths[p]));
      }

      return groups;
    }

    public Bounds GetBounds()
    {
      var bounds = new Bounds();
      foreach (var path in this.paths)
      {
        foreach (var point in path)
          bounds.Include(point);
      }

      return bounds;
    }

    private List<List<GeoPoint>> ClipAgainst(List<List<GeoPoint>> sourcePaths, List<List<GeoPoint>> clip)
    {
      // The clip outline is widened by 0.002 plus 0.6 of the stroke width, for example 0.302 for a
      // width of 0.5.
      var tolerance = 0.002;
      if (this.strokeWidth.HasValue)
        tolerance += this.strokeWidth.Value * 0.6;
      var clipShape = new PathSimplifier(clip).Offset(tolerance, 6);
      clip = clipShape.ToPaths();
      var result = new List<List<GeoPoint>>();
      foreach (var path in sourcePaths)
      {
        var subject = new PathSimplifier(path);
        // Each source path is intersected with the widened outline on its own, and the pieces from
        // every path are collected into one list.
        var clipped = clipShape.Intersect(subject, 0, true, 6).ToPaths();
        result.AddRange(clipped);
      }

      return result;
    }

    /// <summary>
    /// Cohen–Sutherland line clipping: every segment is clipped on its own, so the result is a flat
    /// list of point pairs, two per kept segment, not a connected polyline.
    /// </summary>
    private List<GeoPoint> ClipToBounds(List<GeoPoint> points, Bounds frame)
    {
      // The outcode delegate is created once and cached in a static field.
      Func<double, double, Bounds, int> computeOutcode = RegionCodeComputer.CachedOutcode;
      if (computeOutcode == null)
      {
        computeOutcode = RegionCodeComputer.Instance.ComputeOutcode;
        RegionCodeComputer.CachedOutcode = computeOutcode;
      }

      var segments = new List<GeoPoint>();
      for (var i = 0; i < points.Count - 1; i++)
      {
        var first = points[i];
        var second = points[i + 1];
        var x1 = first.X;
        var x2 = second.X;
        var y1 = first.Y;
        var y2 = second.Y;
        var code1 = computeOutcode(x1, y1, frame);
        var code2 = computeOutcode(x2, y2, frame);
        var accepted = false;

        while (true)
        {
          // Both ends are inside, so the segment is kept as it now stands.
          if ((code1 | code2) == 0)
          {
            accepted = true;
            break;
          }

          // Both ends lie beyond the same edge, so the segment cannot cross the frame and is
          // dropped.
          if ((code1 & code2) > 0)
            break;
          double x = 0,
            y = 0;
          // An end that is outside is moved onto the frame edge named by its highest set bit, top
          // first, then bottom, right and left, and its code is recomputed.
          var outside = code1 > 0 ? code1 : code2;
          if ((outside & 8) > 0)
          {
            x = x1 + ((x2 - x1) * (frame.Max.Y - y1) / (y2 - y1));
            y = frame.Max.Y;
          }
          else if ((outside & 4) > 0)
          {
            x = x1 + ((x2 - x1) * (frame.Min.Y - y1) / (y2 - y1));
            y = frame.Min.Y;
          }
          else if ((outside & 2) > 0)
          {
            y = y1 + ((y2 - y1) * (frame.Max.X - x1) / (x2 - x1));
            x = frame.Max.X;
          }
          else if ((outside & 1) > 0)
          {
            y = y1 + ((y2 - y1) * ((frame.Min.X - x1) / (x2 - x1)));
            x = frame.Min.X;
          }

          if (outside == code1)
          {
            x1 = x;
            y1 = y;
            code1 = computeOutcode(x1, y1, frame);
          }
          else
          {
            x2 = x;
            y2 = y;
            code2 = computeOutcode(x2, y2, frame);
          }
        }

        if (accepted)
        {
          segments.Add(new GeoPoint(x1, y1));
          segments.Add(new GeoPoint(x2, y2));
        }
      }

      return segments;
    }

    internal sealed partial class PointFilter
    {
      internal bool AnyPointInside(List<GeoPoint> points)
      {
        // The predicate delegate is built on first use and reused afterwards.
        var predicate = this.containsPredicate;
        if (predicate == null)
        {
          predicate = new Func<GeoPoint, bool>(this.ContainsInFrame);
          this.containsPredicate = predicate;
        }

        return points.Any(predicate);
      }

      internal bool ContainsInFrame(GeoPoint point)
      {
        return this.frame.Contains(point);
      }

      /// <summary>
      /// Tests the same frame as ContainsInFrame.
      /// </summary>
      internal bool ContainsInRegion(GeoPoint point)
      {
        return this.frame.Contains(point);
      }
    }

    internal sealed partial class PathGroup
    {
      public PathGroup(Bounds bounds, List<GeoPoint> path)
      {
        this.Paths = new List<List<GeoPoint>>();
        this.Area = new Bounds();
        // The empty Bounds created above is replaced by the passed bounds.
        this.Area = bounds;
        this.Paths.Add(path);
      }
    }

    [Serializable]
    internal sealed partial class RegionCodeComputer
    {
      /// <summary>
      /// The single shared instance supplies the method that ClipToBounds caches.
      /// </summary>
      static RegionCodeComputer() => Instance = new RegionCodeComputer();

      internal int ComputeOutcode(double x, double y, Bounds frame)
      {
        var code = 0;
        // Bits 1 and 2 mark left and right of the frame, and bits 4 and 8 mark below Min.Y and
        // above Max.Y. Points on an edge count as inside, and at most one bit per axis is set.
        if (x < frame.Min.X)
          code |= 1;
        else if (x > frame.Max.X)
          code |= 2;
        if (y < frame.Min.Y)
          code |= 4;
        else if (y > frame.Max.Y)
          code |= 8;
        return code;
      }
    }
  }
}
