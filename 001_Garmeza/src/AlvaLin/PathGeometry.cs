/*
 * Turns shape data into drawing elements that are appended to a shared element list, using the
 * style and layer indices passed in through each builder's AppendItems override. ContourBuilder
 * collects polylines and styling and emits one Contour. When a stroke color is set, it first
 * clusters paths whose bounding boxes overlap. ArcBuilder converts an arc given by start point,
 * radii, rotation, flags and chord into a center and start/end angles; from those it either
 * samples points or emits an Arc. StyledShapeBuilder holds text placement plus a clip outline and
 * emits a PathText. ContourBuilder also carries private helpers for offset-based clipping and
 * Cohen–Sutherland segment clipping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload;

internal sealed partial class PathGeometry
{
	public sealed partial class ContourBuilder : Shape
	{
		/// <summary>
		/// Tests polylines against a point predicate. When Predicate is unset, AnyPointMatches
		/// falls back to bounds containment and stores that fallback, so later calls reuse it.
		/// </summary>
		internal sealed class SegmentFilter
		{
			public Func<Vector2D, bool> Predicate
			{
				get;
				set;
			}

			public BoundingBox2 Bounds
			{
				get;
				set;
			}

			internal bool AnyPointMatches(List<Vector2D> points)
			{
				Func<Vector2D, bool> predicate = Predicate;
				if (predicate == null)
				{
					predicate = IsPointInBounds;
					Predicate = predicate;
				}
				return points.Any(predicate);
			}

			internal bool IsPointInBounds(Vector2D point)
			{
				return Bounds.ContainsPoint(point);
			}

			internal bool IsPointWithinBounds(Vector2D point)
			{
				return Bounds.ContainsPoint(point);
			}
		}

		/// <summary>
		/// A cluster of paths together with a box that GroupOverlappingPaths grows as it adds paths
		/// to the cluster.
		/// </summary>
		internal sealed class PathGroup
		{
			public List<List<Vector2D>> Paths;

			public BoundingBox2 Bounds;

			public PathGroup(BoundingBox2 bounds, List<Vector2D> path)
			{
				Paths = new List<List<Vector2D>>();
				Bounds = new BoundingBox2();
				Bounds = bounds;
				Paths.Add(path);
			}
		}

		/// <summary>
		/// Holds a shared instance whose ComputeOutcode method ClipPathToBounds caches once in
		/// CachedCompute.
		/// </summary>
		[Serializable]
		internal sealed class OutcodeHelper
		{
			public static readonly OutcodeHelper Instance;

			public static Func<double, double, BoundingBox2, int> CachedCompute;

			static OutcodeHelper()
			{
				Instance = new OutcodeHelper();
			}

			/// <summary>
			/// Bits are 1 for left of Min.X, 2 for right of Max.X, 4 for below Min.Y and 8 for
			/// above Max.Y. The comparisons are strict, so points on an edge count as inside (0).
			/// Example: box (0,0)-(4,4) and point (-1,5) give 1|8 = 9.
			/// </summary>
			internal int ComputeOutcode(double x, double y, BoundingBox2 bounds)
			{
				int outcode = 0;
				if (x < bounds.Min.X)
				{
					outcode |= 1;
				}
				else if (x > bounds.Max.X)
				{
					outcode |= 2;
				}
				if (y < bounds.Min.Y)
				{
					outcode |= 4;
				}
				else if (y > bounds.Max.Y)
				{
					outcode |= 8;
				}
				return outcode;
			}
		}

		public List<List<Vector2D>> Paths
		{
			get;
			set;
		}

		public int? FillColor
		{
			get;
			set;
		}

		public bool? Closed
		{
			get;
			set;
		}

		public List<Vector2D> Holes
		{
			get;
			set;
		}

		public double? StrokeWidth
		{
			get;
			set;
		}

		public int? StrokeColor
		{
			get;
			set;
		}

		public override void AppendItems(List<FormElement> elements, int styleIndex, int layerIndex)
		{
			// With no paths, nothing is appended at all.
			if (Paths.Count > 0)
			{
				List<PathGroup> groups = new List<PathGroup>();
				if (StrokeColor.HasValue)
				{
					groups = GroupOverlappingPaths(Paths);
				}
				// Line color is the stroke color, or the fill color when only fill is set; with
				// neither set, it is the int default.
				int lineColor = StrokeColor.GetValueOrDefault();
				if (FillColor.HasValue)
				{
					if (!StrokeColor.HasValue)
					{
						lineColor = FillColor.Value;
					}
				}
				Contour contour = new Contour(FillColor.GetValueOrDefault(), lineColor, StrokeWidth.GetValueOrDefault(), layerIndex, ImageData, false, null);
				bool? closed = Closed;
				// Closed and Holes only replace the Contour's own values when they carry
				// something; Holes must be non-null because its Count is read.
				contour.IsClosed = (closed.HasValue ? closed.GetValueOrDefault() : contour.IsClosed);
				contour.Holes = ((Holes.Count > 0) ? Holes : contour.Holes);
				// Groups stay empty whenever StrokeColor is unset, so the else branch hands over
				// all paths at once.
				if (groups.Count > 0)
				{
					int index = 0;
					while (index < groups.Count)
					{
						// The first flag is false only when a stroke is set without a fill, so
						// paths with no colors at all are still filled. Every group goes into the
						// same single contour.
						contour.AddContours(groups[index].Paths, FillColor.HasValue || (!FillColor.HasValue && !StrokeColor.HasValue), StrokeColor.HasValue);
						index++;
					}
				}
				else
				{
					contour.AddContours(Paths, FillColor.HasValue || (!FillColor.HasValue && !StrokeColor.HasValue), StrokeColor.HasValue);
				}
				elements.Add(contour);
			}
		}

		/// <summary>
		/// Greedy single pass. Each path's box joins the first group whose box it intersects, and
		/// that group's box grows to include it. Groups are never merged afterwards, so groups can
		/// end up overlapping. Example: boxes A=[0,1], B=[5,6], C=[0.5,5.5] in x give group0={A},
		/// then group1={B}, then C joins group0, which now spans 0..5.5 yet B stays separate. Boxes
		/// are built from Paths while members come from paths, so the two must be the same list.
		/// </summary>
		private List<PathGroup> GroupOverlappingPaths(List<List<Vector2D>> paths)
		{
			List<BoundingBox2> boxes = new List<BoundingBox2>();
			for (int i = 0; i < Paths.Count; i++)
			{
				BoundingBox2 box = new BoundingBox2();
				foreach (Vector2D point in Paths[i])
				{
					box.Include(point);
				}
				boxes.Add(box);
			}
			List<PathGroup> groups = new List<PathGroup>();
			for (int j = 0; j < boxes.Count; j++)
			{
				bool merged = false;
				int groupIndex = 0;
				while (groupIndex < groups.Count)
				{
					if (boxes[j].Intersects(groups[groupIndex].Bounds))
					{
						merged = true;
						groups[groupIndex].Bounds.Include(boxes[j].Min);
						groups[groupIndex].Bounds.Include(boxes[j].Max);
						groups[groupIndex].Paths.Add(paths[j]);
						break;
					}
					groupIndex++;
				}
				if (!merged)
				{
					groups.Add(new PathGroup(boxes[j], paths[j]));
				}
			}
			return groups;
		}

		/// <summary>
		/// Accumulates every point of every path into one box; with no points the box is whatever a
		/// fresh BoundingBox2 holds.
		/// </summary>
		public BoundingBox2 CollectAllPoints()
		{
			BoundingBox2 bounds = new BoundingBox2();
			foreach (List<Vector2D> path in Paths)
			{
				foreach (Vector2D point in path)
				{
					bounds.Include(point);
				}
			}
			return bounds;
		}

		private List<List<Vector2D>> SimplifyPaths(List<List<Vector2D>> paths, List<List<Vector2D>> clipPaths)
		{
			// The clip outlines grow by a base margin plus 60% of the stroke width; a stroke width
			// of 1.0 gives 0.602.
			double offsetDistance = 0.002;
			if (StrokeWidth.HasValue)
			{
				offsetDistance += (double)StrokeWidth.Value * 0.6;
			}
			PatternMapper mapper = new PatternMapper(clipPaths).Offset(offsetDistance, 6, MatchMode.Miter, FillRule.EvenOdd);
			List<List<Vector2D>> clippedPaths = new List<List<Vector2D>>();
			foreach (List<Vector2D> path in paths)
			{
				PatternMapper other = new PatternMapper(path);
				// Each input path is intersected with the grown clip region separately, and all
				// resulting pieces are flattened into one list.
				List<List<Vector2D>> clipped = mapper.Intersect(other, 0, true, 6).ToPaths();
				clippedPaths.AddRange(clipped);
			}
			return clippedPaths;
		}

		/// <summary>
		/// Cohen–Sutherland clipping of each consecutive segment. An accepted segment contributes
		/// its two clipped endpoints, so the result is a list of point pairs with shared vertices
		/// repeated. Fewer than two input points yield an empty list.
		/// </summary>
		private List<Vector2D> ClipPathToBounds(List<Vector2D> points, BoundingBox2 bounds)
		{
			double x1 = 0.0;
			double x2 = 0.0;
			Func<double, double, BoundingBox2, int> func = OutcodeHelper.CachedCompute;
			if (func == null)
			{
				func = OutcodeHelper.Instance.ComputeOutcode;
				OutcodeHelper.CachedCompute = func;
			}
			Func<double, double, BoundingBox2, int> computeOutcode = func;
			List<Vector2D> clippedPoints = new List<Vector2D>();
			for (int i = 0; i < points.Count - 1; i++)
			{
				Vector2D start = points[i];
				Vector2D end = points[i + 1];
				x1 = start.X;
				x2 = end.X;
				double y1 = start.Y;
				double y2 = end.Y;
				int code1 = computeOutcode(x1, y1, bounds);
				int code2 = computeOutcode(x2, y2, bounds);
				bool accepted = false;
				while (true)
				{
					// Both ends inside: keep the segment as clipped so far.
					if ((code1 | code2) == 0)
					{
						accepted = true;
						break;
					}
					// Both ends outside the same side: the segment cannot cross the box and is
					// dropped.
					if ((code1 & code2) > 0)
					{
						break;
					}
					double x = 0.0;
					double y = 0.0;
					// Moves an outside endpoint onto the boundary it violates, checking top,
					// bottom, right, then left. The division is nonzero because the other endpoint
					// is not beyond that same side.
					int code = ((code1 > 0) ? code1 : code2);
					if ((code & 8) > 0)
					{
						x = x1 + (x2 - x1) * (bounds.Max.Y - y1) / (y2 - y1);
						y = bounds.Max.Y;
					}
					else if ((code & 4) > 0)
					{
						x = x1 + (x2 - x1) * (bounds.Min.Y - y1) / (y2 - y1);
						y = bounds.Min.Y;
					}
					else if ((code & 2) > 0)
					{
						y = y1 + (y2 - y1) * (bounds.Max.X - x1) / (x2 - x1);
						x = bounds.Max.X;
					}
					else if ((code & 1) > 0)
					{
						y = y1 + (y2 - y1) * ((bounds.Min.X - x1) / (x2 - x1));
						x = bounds.Min.X;
					}
					// Recomputing the moved endpoint's code lets the loop retry until accept or
					// reject. Example: box (0,0)-(4,4) and segment (-2,2)-(2,2) give code1=1,
					// which moves the start to (0,2), code1 becomes 0, and (0,2),(2,2) are kept.
					if (code == code1)
					{
						x1 = x;
						y1 = y;
						code1 = computeOutcode(x1, y1, bounds);
					}
					else
					{
						x2 = x;
						y2 = y;
						code2 = computeOutcode(x2, y2, bounds);
					}
				}
				if (accepted)
				{
					clippedPoints.Add(new Vector2D(x1, y1));
					clippedPoints.Add(new Vector2D(x2, y2));
				}
			}
			return clippedPoints;
		}
	}

	/// <summary>
	/// Holds an elliptical arc as center, radii, rotation and start/end angles.
	/// </summary>
	private sealed class ArcBuilder : Shape
	{
		private double radiusX;

		private double radiusY;

		private double rotation;

		private readonly double startAngle;

		private readonly double endAngle;

		private readonly bool sweep;

		private readonly Vector2D center;

		public ArcBuilder(Vector2D startPoint, Vector2D radii, double rotation, bool largeArc, bool sweep, Vector2D chord, int index)
			: base(index)
		{
			// Y is negated for the angle math and negated back on the center at the end.
			startPoint.Y *= -1.0;
			chord.Y *= -1.0;
			this.rotation = rotation;
			this.sweep = sweep;
			// The chord is rotated into the ellipse frame and scaled to a unit-circle half-chord.
			// Its components are clamped to [-1,1], and the half sweep is capped at π/2, so radii
			// too small for the chord give half an ellipse.
			Vector2D half = chord.Self;
			half.Rotate(-this.rotation);
			half.X /= 2.0 * radii.X;
			half.Y /= 2.0 * radii.Y;
			half.X = Math.Max(-1.0, Math.Min(1.0, half.X));
			half.Y = Math.Max(-1.0, Math.Min(1.0, half.Y));
			double angle = Math.Atan2(-half.X, half.Y);
			double halfSweep = Math.Asin(Math.Min(1.0, half.Length()));
			// A small arc spans angle±halfSweep and a large arc spans the complement. Example:
			// chord (2,0), radii (1,1) and rotation 0 give angle -π/2 and halfSweep π/2, so the
			// angles are -π..0 and the center is start+(1,0), the chord midpoint.
			startAngle = ((!largeArc) ? (angle - halfSweep) : (angle - 3.1415926535897931 + halfSweep));
			endAngle = ((!largeArc) ? (angle + halfSweep) : (angle + 3.1415926535897931 - halfSweep));
			radiusX = radii.X;
			radiusY = radii.Y;
			Vector2D subtraction = new Vector2D(radii.X * Math.Cos(startAngle), radii.Y * Math.Sin(startAngle));
			subtraction.Rotate(this.rotation);
			center = startPoint - subtraction;
			center.Y *= -1.0;
		}

		/// <summary>
		/// Samples the arc in 0.15-radian steps, clamping the last step to exactly the end angle.
		/// Angles are mirrored by π−a, and sweep adds 2π to the end. The first point is added only
		/// when connected is false. Example: a 0.4-radian span adds points at 0.15, 0.30 and 0.4.
		/// </summary>
		public void AppendArcPoints(List<Vector2D> points, bool connected)
		{
			double angle = startAngle;
			double end = endAngle;
			angle = 3.1415926535897931 - angle;
			end = 3.1415926535897931 - end;
			if (sweep)
			{
				end += 6.2831853071795862;
			}
			double x = Math.Cos(angle) * radiusX;
			double y = Math.Sin(angle) * radiusY;
			double cos = Math.Cos(rotation);
			double sin = Math.Sin(rotation);
			Vector2D offset = default(Vector2D);
			offset.X = 0.0 - (cos * x + sin * y);
			offset.Y = 0.0 - (cos * y - sin * x);
			int direction = Math.Sign(end - angle);
			double step = 0.15 * direction;
			// A zero span yields at most the single start point.
			if (direction == 0)
			{
				if (!connected)
				{
					points.Add(center + offset);
				}
				return;
			}
			while (direction == Math.Sign(end - angle))
			{
				if (!connected)
				{
					points.Add(center + offset);
				}
				connected = true;
				angle += step;
				if (direction != Math.Sign(end - angle))
				{
					angle = end;
				}
				x = Math.Cos(angle) * radiusX;
				y = Math.Sin(angle) * radiusY;
				offset.X = 0.0 - (cos * x + sin * y);
				offset.Y = 0.0 - (cos * y - sin * x);
				points.Add(center + offset);
			}
		}

		public override void AppendItems(List<FormElement> elements, int styleIndex, int layerIndex)
		{
			double start = startAngle;
			double end = endAngle;
			// With sweep set, the start and end angles are swapped for the Arc element.
			if (sweep)
			{
				start = endAngle;
				end = startAngle;
			}
			elements.Add(new Arc(center, rotation, radiusX, radiusY, start, end, styleIndex, layerIndex));
		}
	}

	/// <summary>
	/// Carries text layout settings and a clip outline for a PathText element.
	/// </summary>
	public sealed class StyledShapeBuilder : Shape
	{
		public string Text
		{
			get;
			set;
		}

		public string FontName
		{
			get;
			set;
		}

		public Vector2D Position
		{
			get;
			set;
		}

		public float Height
		{
			get;
			set;
		}

		public float Angle
		{
			get;
			set;
		}

		public float Scale
		{
			get;
			set;
		}

		public int Index
		{
			get;
			set;
		}

		public PathText.AlignmentMode Alignment
		{
			get;
			set;
		}

		public bool Reversed
		{
			get;
			set;
		}

		public bool Mirrored
		{
			get;
			set;
		}

		public bool Closed
		{
			get;
			set;
		}

		public byte[] FontData
		{
			get;
			set;
		}

		public int FontFaceIndex
		{
			get;
			set;
		}

		public Transform ClipTransform
		{
			get;
			set;
		}

		public PathText.PathSet ClipPaths
		{
			get;
			set;
		}

		public StyledShapeBuilder(Vector2D position, float height, float angle, float scale, PathText.AlignmentMode alignment, int index, string fontName, bool reversed, bool mirrored, bool closed, string text, Transform transform, string style, byte[] fontData, int fontFaceIndex)
			: base(index)
		{
			FontName = fontName;
			Reversed = reversed;
			Mirrored = mirrored;
			Closed = closed;
			Text = text;
			Position = position;
			Height = height;
			Angle = angle;
			Scale = scale;
			Index = index;
			Alignment = alignment;
			FontData = fontData;
			FontFaceIndex = fontFaceIndex;
			ClipTransform = transform;
			List<List<Vector2D>> clipOutlines = new List<List<Vector2D>>();
			// Bounds take priority. They become a closed five-point rectangle grown by 1 on every
			// side. Otherwise transform.Paths is used, and with neither the clip set is empty. The
			// transform itself must be non-null.
			if (transform.Bounds != null)
			{
				BoundingBox2 box = new BoundingBox2(new Vector2D(transform.Bounds.Min.X - 1.0, transform.Bounds.Min.Y - 1.0), new Vector2D(transform.Bounds.Max.X + 1.0, transform.Bounds.Max.Y + 1.0));
				clipOutlines = new List<List<Vector2D>>
				{
					new List<Vector2D>
					{
						box.Min,
						new Vector2D(box.Max.X, box.Min.Y),
						box.Max,
						new Vector2D(box.Min.X, box.Max.Y),
						box.Min
					}
				};
			}
			else if (transform.Paths != null)
			{
				clipOutlines = transform.Paths;
			}
			ClipPaths = new PathText.PathSet(clipOutlines, 0);
		}

		public override void AppendItems(List<FormElement> elements, int styleIndex, int layerIndex)
		{
			// The PathText is created with neutral defaults, and the stored flags, scale and clip
			// paths are then set on it. The passed styleIndex is used rather than Index.
			PathText pathText = new PathText(Position, Height, Angle, Alignment, styleIndex, Text, layerIndex, FontName, false, false, false, false, 1f, 0f, 0f, null);
			pathText.Reversed = Reversed;
			pathText.Mirrored = Mirrored;
			pathText.Closed = Closed;
			pathText.Scale2 = Scale;
			pathText.Paths = ClipPaths;
			elements.Add(pathText);
		}
	}
}
