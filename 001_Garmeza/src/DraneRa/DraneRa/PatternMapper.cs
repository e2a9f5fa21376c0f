using System.Collections.Generic;
using System.Linq;

/// <summary>How the corners of an offset outline are joined.</summary>
internal enum MatchMode
{
	Square,
	Round,
	Miter,
}

/// <summary>Which regions of overlapping outlines count as inside.</summary>
internal enum FillRule
{
	EvenOdd,
	NonZero,
	Positive,
	Negative,
}

/// <summary>
/// A set of closed outlines of a drawing (hatch pattern lines, a contour) that can be grown or shrunk (Offset) and
/// clipped against another set (Intersect); the polygon work is done by the Clipper2 library at the given precision
/// (decimal places).
/// </summary>
internal sealed class PatternMapper
{
	private readonly List<List<Vector2D>> paths;

	public PatternMapper(List<List<Vector2D>> paths)
	{
		this.paths = paths ?? new List<List<Vector2D>>();
	}

	public PatternMapper(List<Vector2D> path)
		: this(new List<List<Vector2D>> { path ?? new List<Vector2D>() })
	{
	}

	public List<List<Vector2D>> ToPaths()
	{
		return paths;
	}

	/// <summary>The outlines moved outwards by delta (inwards when negative).</summary>
	public PatternMapper Offset(double delta, int precision, MatchMode join, FillRule fill)
	{
		Clipper2Lib.PathsD result = Clipper2Lib.Clipper.InflatePaths(ToClipper(paths), delta, ToJoinType(join), Clipper2Lib.EndType.Polygon, 2.0, precision);
		if (fill != FillRule.NonZero)
		{
			result = Clipper2Lib.Clipper.Union(result, ToFillRule(fill));
		}
		return new PatternMapper(FromClipper(result));
	}

	/// <summary>
	/// The parts of shape inside these outlines. fillRule is the FillRule (as a number) of these outlines;
	/// open keeps the shape's lines open (polylines are cut instead of areas).
	/// </summary>
	public PatternMapper Intersect(PatternMapper shape, int fillRule, bool open, int precision)
	{
		Clipper2Lib.FillRule rule = ToFillRule((FillRule)fillRule);
		if (!open)
		{
			return new PatternMapper(FromClipper(Clipper2Lib.Clipper.Intersect(ToClipper(shape.paths), ToClipper(paths), rule, precision)));
		}
		Clipper2Lib.ClipperD clipper = new Clipper2Lib.ClipperD(precision);
		clipper.AddOpenSubject(ToClipper(shape.paths));
		clipper.AddClip(ToClipper(paths));
		Clipper2Lib.PathsD closed = new Clipper2Lib.PathsD();
		Clipper2Lib.PathsD openPaths = new Clipper2Lib.PathsD();
		clipper.Execute(Clipper2Lib.ClipType.Intersection, rule, closed, openPaths);
		return new PatternMapper(FromClipper(openPaths));
	}

	/// <summary>The outlines merged into their union (overlaps and shared edges, e.g. of triangles, dissolved).</summary>
	public PatternMapper Simplify(int precision)
	{
		return new PatternMapper(FromClipper(Clipper2Lib.Clipper.Union(ToClipper(paths), null, Clipper2Lib.FillRule.NonZero, precision)));
	}

	private static Clipper2Lib.JoinType ToJoinType(MatchMode join)
	{
		switch (join)
		{
			case MatchMode.Round:
				return Clipper2Lib.JoinType.Round;
			case MatchMode.Miter:
				return Clipper2Lib.JoinType.Miter;
			default:
				return Clipper2Lib.JoinType.Square;
		}
	}

	private static Clipper2Lib.FillRule ToFillRule(FillRule rule)
	{
		switch (rule)
		{
			case FillRule.NonZero:
				return Clipper2Lib.FillRule.NonZero;
			case FillRule.Positive:
				return Clipper2Lib.FillRule.Positive;
			case FillRule.Negative:
				return Clipper2Lib.FillRule.Negative;
			default:
				return Clipper2Lib.FillRule.EvenOdd;
		}
	}

	private static Clipper2Lib.PathsD ToClipper(List<List<Vector2D>> source)
	{
		Clipper2Lib.PathsD result = new Clipper2Lib.PathsD(source.Count);
		foreach (List<Vector2D> path in source)
		{
			Clipper2Lib.PathD converted = new Clipper2Lib.PathD(path.Count);
			foreach (Vector2D point in path)
			{
				converted.Add(new Clipper2Lib.PointD(point.X, point.Y));
			}
			result.Add(converted);
		}
		return result;
	}

	private static List<List<Vector2D>> FromClipper(Clipper2Lib.PathsD source)
	{
		return source.Select(path => path.Select(point => new Vector2D(point.x, point.y)).ToList()).ToList();
	}
}
