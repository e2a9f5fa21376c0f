using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload;

internal sealed partial class PathGeometry
{
	public sealed partial class ContourBuilder : Shape
	{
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

		[Serializable]
		internal sealed class OutcodeHelper
		{
			public static readonly OutcodeHelper Instance;

			public static Func<double, double, BoundingBox2, int> CachedCompute;

			static OutcodeHelper()
			{
				Instance = new OutcodeHelper();
			}

			internal int ComputeOutcode(double x, double y, BoundingBox2 bounds)
			{
				int num = 0;
				if (x < bounds.Min.X)
				{
					num |= 1;
				}
				else if (x > bounds.Max.X)
				{
					num |= 2;
				}
				if (y < bounds.Min.Y)
				{
					num |= 4;
				}
				else if (y > bounds.Max.Y)
				{
					num |= 8;
				}
				return num;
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
			if (Paths.Count > 0)
			{
				List<PathGroup> list = new List<PathGroup>();
				if (StrokeColor.HasValue)
				{
					list = GroupOverlappingPaths(Paths);
				}
				int value = StrokeColor.GetValueOrDefault();
				if (FillColor.HasValue)
				{
					if (!StrokeColor.HasValue)
					{
						value = FillColor.Value;
					}
				}
				Contour contour = new Contour(FillColor.GetValueOrDefault(), value, StrokeWidth.GetValueOrDefault(), layerIndex, ImageData, false, null);
				bool? closed = Closed;
				contour.IsClosed = (closed.HasValue ? closed.GetValueOrDefault() : contour.IsClosed);
				contour.Holes = ((Holes.Count > 0) ? Holes : contour.Holes);
				if (list.Count > 0)
				{
					int index = 0;
					while (index < list.Count)
					{
						contour.AddContours(list[index].Paths, FillColor.HasValue || (!FillColor.HasValue && !StrokeColor.HasValue), StrokeColor.HasValue);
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

		private List<PathGroup> GroupOverlappingPaths(List<List<Vector2D>> paths)
		{
			List<BoundingBox2> list = new List<BoundingBox2>();
			for (int i = 0; i < Paths.Count; i++)
			{
				BoundingBox2 box = new BoundingBox2();
				foreach (Vector2D item in Paths[i])
				{
					box.Include(item);
				}
				list.Add(box);
			}
			List<PathGroup> list2 = new List<PathGroup>();
			for (int j = 0; j < list.Count; j++)
			{
				bool flag = false;
				int num = 0;
				while (num < list2.Count)
				{
					if (list[j].Intersects(list2[num].Bounds))
					{
						flag = true;
						list2[num].Bounds.Include(list[j].Min);
						list2[num].Bounds.Include(list[j].Max);
						list2[num].Paths.Add(paths[j]);
						break;
					}
					num++;
				}
				if (!flag)
				{
					list2.Add(new PathGroup(list[j], paths[j]));
				}
			}
			return list2;
		}

		public BoundingBox2 CollectAllPoints()
		{
			BoundingBox2 bounds = new BoundingBox2();
			foreach (List<Vector2D> item in Paths)
			{
				foreach (Vector2D item2 in item)
				{
					bounds.Include(item2);
				}
			}
			return bounds;
		}

		private List<List<Vector2D>> SimplifyPaths(List<List<Vector2D>> paths, List<List<Vector2D>> clipPaths)
		{
			double num = 0.002;
			if (StrokeWidth.HasValue)
			{
				num += (double)StrokeWidth.Value * 0.6;
			}
			PatternMapper mapper = new PatternMapper(clipPaths).Offset(num, 6, MatchMode.Miter, FillRule.EvenOdd);
			List<List<Vector2D>> list = new List<List<Vector2D>>();
			foreach (List<Vector2D> item in paths)
			{
				PatternMapper other = new PatternMapper(item);
				List<List<Vector2D>> clipped = mapper.Intersect(other, 0, true, 6).ToPaths();
				list.AddRange(clipped);
			}
			return list;
		}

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
			List<Vector2D> list = new List<Vector2D>();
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
				bool flag = false;
				while (true)
				{
					if ((code1 | code2) == 0)
					{
						flag = true;
						break;
					}
					if ((code1 & code2) > 0)
					{
						break;
					}
					double x = 0.0;
					double y = 0.0;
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
				if (flag)
				{
					list.Add(new Vector2D(x1, y1));
					list.Add(new Vector2D(x2, y2));
				}
			}
			return list;
		}
	}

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
			startPoint.Y *= -1.0;
			chord.Y *= -1.0;
			this.rotation = rotation;
			this.sweep = sweep;
			Vector2D half = chord.Self;
			half.Rotate(-this.rotation);
			half.X /= 2.0 * radii.X;
			half.Y /= 2.0 * radii.Y;
			half.X = Math.Max(-1.0, Math.Min(1.0, half.X));
			half.Y = Math.Max(-1.0, Math.Min(1.0, half.Y));
			double angle = Math.Atan2(-half.X, half.Y);
			double halfSweep = Math.Asin(Math.Min(1.0, half.Length()));
			startAngle = ((!largeArc) ? (angle - halfSweep) : (angle - 3.1415926535897931 + halfSweep));
			endAngle = ((!largeArc) ? (angle + halfSweep) : (angle + 3.1415926535897931 - halfSweep));
			radiusX = radii.X;
			radiusY = radii.Y;
			Vector2D subtraction = new Vector2D(radii.X * Math.Cos(startAngle), radii.Y * Math.Sin(startAngle));
			subtraction.Rotate(this.rotation);
			center = startPoint - subtraction;
			center.Y *= -1.0;
		}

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
			if (sweep)
			{
				start = endAngle;
				end = startAngle;
			}
			elements.Add(new Arc(center, rotation, radiusX, radiusY, start, end, styleIndex, layerIndex));
		}
	}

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
			List<List<Vector2D>> list = new List<List<Vector2D>>();
			if (transform.Bounds != null)
			{
				BoundingBox2 box = new BoundingBox2(new Vector2D(transform.Bounds.Min.X - 1.0, transform.Bounds.Min.Y - 1.0), new Vector2D(transform.Bounds.Max.X + 1.0, transform.Bounds.Max.Y + 1.0));
				list = new List<List<Vector2D>>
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
				list = transform.Paths;
			}
			ClipPaths = new PathText.PathSet(list, 0);
		}

		public override void AppendItems(List<FormElement> elements, int styleIndex, int layerIndex)
		{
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
