/*
 * Loads drawing elements from a catalog file and trims them to a rectangular region. ClipAll sends
 * each element to a clipper chosen by its runtime type, and groups recurse back through the same
 * dispatch. Straight pieces are cut with the Cohen–Sutherland outcode loop in ClipLine and
 * ComputeOutCode. Arcs are split by sorting boundary hits by angle around the centre. The file
 * also holds plain data types for layers and message-box buttons, an XML element node, and a
 * mapper from metadata nodes to model filters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;

internal static class ShapeClipper
{
	/// <summary>
	/// Only the first catalog state returned by FileCatalog.Load is used, for both the elements and
	/// the entries output. A missing file raises FileNotFoundException before anything is loaded.
	/// </summary>
	public static List<XmlElementBase2> LoadShapes(string path, out List<FileCatalog.CatalogEntry> entries, Dictionary<string, string[]> settings, bool strict)
	{
		if (!File.Exists(path))
		{
			throw new FileNotFoundException(StringPool.GetString(744451871) + path);
		}
		// A null settings map is replaced by an empty one, so Load always receives a dictionary.
		Dictionary<string, string[]> options = settings ?? new Dictionary<string, string[]>();
		List<FileCatalog.CatalogState> states = FileCatalog.Load(path, false, false, true, true, options, strict, null);
		entries = states[0].Entries;
		return states[0].Elements;
	}

	/// <summary>
	/// Keeps the input order and flattens the results, so one element may yield zero, one or
	/// several pieces. Elements of a type ClipElement does not handle yield nothing and are
	/// dropped.
	/// </summary>
	public static List<XmlElementBase2> ClipAll(List<XmlElementBase2> elements, BoundingBox3 bounds)
	{
		List<XmlElementBase2> list = new List<XmlElementBase2>();
		foreach (XmlElementBase2 item in elements)
		{
			List<XmlElementBase2> collection = ClipElement(item, bounds);
			list.AddRange(collection);
		}
		return list;
	}

	private static List<XmlElementBase2> ClipElement(XmlElementBase2 element, BoundingBox3 bounds)
	{
		List<XmlElementBase2> list = new List<XmlElementBase2>();
		// The first matching type wins; any other type falls through and returns an empty list.
		if (element is ArcElement arc)
		{
			list.AddRange(ClipArc(arc, bounds));
		}
		else if (element is Segment segment)
		{
			list.AddRange(ClipSegment(segment, bounds));
		}
		else if (element is PolygonShape polygon)
		{
			list.AddRange(ClipPolygon(polygon, bounds));
		}
		else if (element is BoundsShape shape)
		{
			list.AddRange(ClipBounds(shape, bounds));
		}
		else if (element is ElementGroup group)
		{
			list.AddRange(ClipGroup(group, bounds));
		}
		else if (element is EllipticArc ellipticArc)
		{
			list.AddRange(ClipEllipticArc(ellipticArc, bounds));
		}
		return list;
	}

	private static List<XmlElementBase2> ClipArc(ArcElement arc, BoundingBox3 bounds)
	{
		// Each boundary crossing is tagged with its angle from the +X axis around the centre.
		// Adding 360 and taking the remainder moves a negative angle into the 0–360 range.
		List<Point2D> list = GeometryIntersector.SegmentPolygonIntersections(bounds, arc);
		List<Tuple<double, Point2D>> list2 = new List<Tuple<double, Point2D>>();
		Vector2 reference = new Vector2(1.0, 0.0);
		foreach (Point2D item in list)
		{
			Vector2 direction = new Vector2(item.X - arc.Center.X, item.Y - arc.Center.Y);
			direction.Normalize();
			list2.Add(new Tuple<double, Point2D>((Vector2.AngleBetween(reference, direction) + 360.0) % 360.0, item));
		}
		Vector2 startDirection = new Vector2(arc.StartPoint.X - arc.Center.X, arc.StartPoint.Y - arc.Center.Y);
		startDirection.Normalize();
		Vector2 endDirection = new Vector2(arc.EndPoint.X - arc.Center.X, arc.EndPoint.Y - arc.Center.Y);
		endDirection.Normalize();
		double externalStartAngle = (Vector2.AngleBetween(reference, startDirection) + 360.0) % 360.0;
		double externalEndAngle = (Vector2.AngleBetween(reference, endDirection) + 360.0) % 360.0;
		// When the end angle is below the start angle, the arc passes through 0°. The end is
		// lifted by 360, and so is every hit below the start. Example: start 350, end 20 gives end
		// 380, and a hit at 10 becomes 370, which falls inside the range.
		if (externalEndAngle < externalStartAngle)
		{
			externalEndAngle += 360.0;
			for (int k = 0; k < list2.Count; k++)
			{
				if (list2[k].Item1 < externalStartAngle)
				{
					list2[k] = new Tuple<double, Point2D>(list2[k].Item1 + 360.0, list2[k].Item2);
				}
			}
		}
		// Hits outside the start-to-end sweep belong to the rest of the circle and are discarded.
		// The remaining hits are sorted along the sweep.
		List<Tuple<double, Point2D>> list3 = list2.Where((Tuple<double, Point2D> t) => t.Item1 >= externalStartAngle && t.Item1 <= externalEndAngle).OrderBy<Tuple<double, Point2D>, double>((Tuple<double, Point2D> t) => t.Item1).ToList();
		// An endpoint inside the box opens or closes a visible piece, so it is added at its own
		// angle at the front or back of the list.
		if (bounds.Contains(arc.StartPoint))
		{
			list3.Insert(0, new Tuple<double, Point2D>(externalStartAngle, arc.StartPoint));
		}
		if (bounds.Contains(arc.EndPoint))
		{
			list3.Add(new Tuple<double, Point2D>(externalEndAngle, arc.EndPoint));
		}
		List<XmlElementBase2> list4 = new List<XmlElementBase2>();
		// Consecutive pairs of points bound the visible sub-arcs. With an odd count, the last
		// point is left unpaired and ignored.
		for (int num = 0; num < list3.Count - 1; num += 2)
		{
			list4.Add(new ArcElement(list3[num].Item2, list3[num + 1].Item2, arc.Center, arc.Order, arc.Depth));
		}
		return list4;
	}

	/// <summary>
	/// There are three cases. If the start is inside, the segment is kept, shortened to the single
	/// crossing when the end lies outside. If only the end is inside, the start moves to the
	/// crossing. If both ends are outside, the segment is kept only when it crosses the box twice.
	/// </summary>
	private static List<XmlElementBase2> ClipSegment(Segment segment, BoundingBox3 bounds)
	{
		List<XmlElementBase2> list = new List<XmlElementBase2>();
		Segment clipped = new Segment(segment.Start, segment.End, segment.Order, segment.Depth);
		List<Point2D> list2 = GeometryIntersector.SegmentBoundsIntersections(bounds, segment);
		if (bounds.Contains(segment.Start))
		{
			if (!bounds.Contains(segment.End) && list2.Count == 1)
			{
				clipped.End = list2[0];
			}
			list.Add(clipped);
		}
		else if (bounds.Contains(segment.End) && list2.Count == 1)
		{
			clipped.Start = list2[0];
			list.Add(clipped);
		}
		else if (list2.Count == 2)
		{
			clipped.Start = list2[0];
			clipped.End = list2[1];
			list.Add(clipped);
		}
		return list;
	}

	private static List<XmlElementBase2> ClipPolygon(PolygonShape polygon, BoundingBox3 bounds)
	{
		PolygonShape clipped = new PolygonShape(polygon.Order, polygon.Level, polygon.Thickness, polygon.Depth, polygon.Payload, false);
		// Edges are stored as index pairs into Points. Each surviving clipped edge is appended,
		// and its start point is reused when it equals the previous end, so chained edges share
		// points.
		for (int num = 0; num < polygon.Edges.Count - 1; num += 2)
		{
			Point2D edgeStart = polygon.Points[polygon.Edges[num]];
			Point2D edgeEnd = polygon.Points[polygon.Edges[num + 1]];
			double x = edgeStart.X;
			double x2 = edgeEnd.X;
			double y = edgeStart.Y;
			double y2 = edgeEnd.Y;
			if (ClipLine(ref x, ref y, ref x2, ref y2, bounds))
			{
				Point2D start = new Point2D(x, y);
				if (clipped.Points.Count == 0 || clipped.Points.Last() != start)
				{
					clipped.Points.Add(start);
				}
				clipped.Points.Add(new Point2D(x2, y2));
				clipped.Edges.Add(clipped.Points.Count - 2);
				clipped.Edges.Add(clipped.Points.Count - 1);
			}
		}
		// Each triangle is cut to the box. The polygon is built from the clipped edge endpoints
		// plus any box corner lying strictly inside the triangle. Pieces with fewer than three
		// distinct points are skipped.
		if (polygon.Triangles.Count > 2)
		{
			List<Point2D> list = new List<Point2D>
			{
				bounds.Min,
				bounds.Max,
				new Point2D(bounds.Min.X, bounds.Max.Y),
				new Point2D(bounds.Max.X, bounds.Min.Y)
			};
			List<List<Point2D>> list2 = new List<List<Point2D>>();
			for (int num2 = 0; num2 < polygon.Triangles.Count - 1; num2 += 3)
			{
				Point2D corner1 = polygon.Points[polygon.Triangles[num2]];
				Point2D corner2 = polygon.Points[polygon.Triangles[num2 + 1]];
				Point2D corner3 = polygon.Points[polygon.Triangles[num2 + 2]];
				List<Point2D> list3 = new List<Point2D> { corner1, corner2, corner3 };
				HashSet<Point2D> hashSet = new HashSet<Point2D>();
				for (int i = 0; i < 3; i++)
				{
					int index = i;
					int index2 = ((i == 2) ? 0 : (i + 1));
					Point2D from = list3[index];
					Point2D to = list3[index2];
					double x3 = from.X;
					double x4 = to.X;
					double y3 = from.Y;
					double y4 = to.Y;
					if (ClipLine(ref x3, ref y3, ref x4, ref y4, bounds))
					{
						Point2D item = new Point2D(x3, y3);
						if (hashSet.Count == 0 || hashSet.Last() != item)
						{
							hashSet.Add(item);
						}
						hashSet.Add(new Point2D(x4, y4));
					}
				}
				foreach (Point2D item3 in list)
				{
					if (IsInsideTriangle(list3, item3))
					{
						hashSet.Add(item3);
					}
				}
				if (hashSet.Count > 2)
				{
					list2.Add(hashSet.ToList());
				}
			}
			if (list2.Count > 0)
			{
				clipped.AddPolygons(list2, false, true);
			}
		}
		List<XmlElementBase2> list4 = new List<XmlElementBase2>();
		// When neither an edge nor a triangle survives, the polygon is dropped entirely.
		if (clipped.Edges.Count <= 0 && clipped.Triangles.Count <= 0)
		{
			return list4;
		}
		// A polygon with a Payload is returned unchanged instead of the clipped copy whenever any
		// part of it survives.
		if (polygon.Payload != null)
		{
			list4.Add(polygon);
			return list4;
		}
		list4.Add(clipped);
		return list4;
	}

	private static List<XmlElementBase2> ClipBounds(BoundsShape shape, BoundingBox3 bounds)
	{
		// Starts from a zero-size box at the anchor and lets InitState fill it. The shape is kept
		// whole only if both corners of the resulting box lie inside the bounds; it is never cut.
		BoundingBox3 box = new BoundingBox3(shape.Anchor, shape.Anchor);
		shape.InitState(box);
		List<XmlElementBase2> list = new List<XmlElementBase2>();
		if (bounds.Contains(box.Min) && bounds.Contains(box.Max))
		{
			list.Add(shape);
		}
		return list;
	}

	/// <summary>
	/// Children are clipped recursively. A new group with the original Order and Depth is always
	/// returned, even when no child survives.
	/// </summary>
	private static List<XmlElementBase2> ClipGroup(ElementGroup group, BoundingBox3 bounds)
	{
		List<XmlElementBase2> list = new List<XmlElementBase2>();
		foreach (XmlElementBase2 child in group.Children)
		{
			List<XmlElementBase2> collection = ClipElement(child, bounds);
			list.AddRange(collection);
		}
		ElementGroup item = new ElementGroup(list, group.Order, group.Depth);
		return new List<XmlElementBase2> { item };
	}

	private static List<XmlElementBase2> ClipEllipticArc(EllipticArc arc, BoundingBox3 bounds)
	{
		List<Point2D> list = new List<Point2D>();
		List<int> list2 = new List<int>();
		// CollectEntries fills the point list and the int list. Consecutive point pairs become
		// segments, each taking its Order from the int at the pair's first index, and each is
		// clipped again as a straight segment.
		arc.CollectEntries(ref list, ref list2, bounds);
		List<XmlElementBase2> list3 = new List<XmlElementBase2>();
		for (int i = 0; i < list.Count - 1; i += 2)
		{
			Segment segment = new Segment(list[i], list[i + 1], list2[i], arc.Depth);
			list3.AddRange(ClipSegment(segment, bounds));
		}
		return list3;
	}

	/// <summary>
	/// Moves each outside endpoint onto the box edge it lies beyond until both outcodes are zero.
	/// It returns false as soon as both endpoints share an outside side. Example: with box
	/// (0,0)–(10,10), the line (-5,5)–(5,5) has outcodes 1 and 0. The first point moves to x = 0
	/// with y = 5, and the result is true with (0,5)–(5,5).
	/// </summary>
	private static bool ClipLine(ref double x1, ref double y1, ref double x2, ref double y2, BoundingBox3 bounds)
	{
		int num = ComputeOutCode(x1, y1, bounds);
		int num2 = ComputeOutCode(x2, y2, bounds);
		while ((num | num2) != 0)
		{
			if ((num & num2) > 0)
			{
				return false;
			}
			double a = 0.0;
			double a2 = 0.0;
			// The endpoint that is still outside is moved. The first endpoint is preferred when
			// both are outside.
			int num3 = ((num > 0) ? num : num2);
			if ((num3 & 8) > 0)
			{
				a = x1 + (x2 - x1) * (bounds.Max.Y - y1) / (y2 - y1);
				a2 = bounds.Max.Y;
			}
			else if ((num3 & 4) > 0)
			{
				a = x1 + (x2 - x1) * (bounds.Min.Y - y1) / (y2 - y1);
				a2 = bounds.Min.Y;
			}
			else if ((num3 & 2) > 0)
			{
				a2 = y1 + (y2 - y1) * (bounds.Max.X - x1) / (x2 - x1);
				a = bounds.Max.X;
			}
			else if ((num3 & 1) > 0)
			{
				a2 = y1 + (y2 - y1) * ((bounds.Min.X - x1) / (x2 - x1));
				a = bounds.Min.X;
			}
			// The outcode is recomputed after the move because a point moved onto one edge can
			// still lie beyond the other axis.
			if (num3 == num)
			{
				num = ComputeOutCode(x1 = a, y1 = a2, bounds);
			}
			else
			{
				num2 = ComputeOutCode(x2 = a, y2 = a2, bounds);
			}
		}
		return true;
	}

	/// <summary>
	/// Bit 1 marks left of Min.X, 2 right of Max.X, 4 below Min.Y and 8 above Max.Y. A point on the
	/// border gets 0, so it counts as inside.
	/// </summary>
	private static int ComputeOutCode(double x, double y, BoundingBox3 bounds)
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

	/// <summary>
	/// The point is inside when the Z parts of the three edge-by-point cross products all have the
	/// same sign, which works for either winding. A point exactly on an edge or corner gives a zero
	/// and counts as outside.
	/// </summary>
	private static bool IsInsideTriangle(List<Point2D> triangle, Point2D point)
	{
		Vector32 a = Vector32.Zero();
		a.XY = triangle[0];
		Vector32 b = Vector32.Zero();
		b.XY = triangle[1];
		Vector32 c = Vector32.Zero();
		c.XY = triangle[2];
		Vector32 p = Vector32.Zero();
		p.XY = point;
		Vector32 ab = b - a;
		Vector32 bc = c - b;
		Vector32 ca = a - c;
		Vector32 ap = p - a;
		Vector32 bp = p - b;
		Vector32 cp = p - c;
		Vector32 cross1 = Vector32.Cross(ab, ap);
		Vector32 cross2 = Vector32.Cross(bc, bp);
		Vector32 cross3 = Vector32.Cross(ca, cp);
		if ((cross1.Z > 0.0 && cross2.Z > 0.0 && cross3.Z > 0.0) || (cross1.Z < 0.0 && cross2.Z < 0.0 && cross3.Z < 0.0))
		{
			return true;
		}
		return false;
	}
}
/// <summary>
/// Holds layer settings with no validation. Every field is read and written through a plain
/// accessor.
/// </summary>
public sealed class LayerInfo
{
	private string label;

	private string name;

	private double weight;

	private bool isVisible;

	private string description;

	private AuthOptions style;

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public double GetWeight()
	{
		return weight;
	}

	public void SetWeight(double value)
	{
		weight = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public AuthOptions GetStyle()
	{
		return style;
	}

	public void SetStyle(AuthOptions value)
	{
		style = value;
	}
}
/// <summary>
/// Because this is a struct, reading PrimaryButton or SecondaryButton gives a copy. Changing that
/// copy leaves the shared preset untouched.
/// </summary>
public struct MessageButton
{
	public static MessageButton PrimaryButton;

	public static MessageButton SecondaryButton;

	private string caption;

	private int? minWidth;

	private int? maxWidth;

	private string tooltip;

	private string hint;

	private MessageBoxIcon role;

	private Action onClick;

	private MessageBoxButtonAction[] items;

	/// <summary>
	/// Setters are called directly on the static fields, so the presets themselves are changed. The
	/// two presets differ only in tooltip text and role.
	/// </summary>
	static MessageButton()
	{
		PrimaryButton = default(MessageButton);
		PrimaryButton.SetCaption("464f1de2b33d1bf9961fbab1e604f17399c9adb14851db82fab2e976f7aed3fe");
		PrimaryButton.SetTooltip(CommandFactory.ConfirmCommand.GetText());
		PrimaryButton.SetHint(string.Empty);
		PrimaryButton.SetRole(MessageBoxIcon.Primary);
		SecondaryButton = default(MessageButton);
		SecondaryButton.SetCaption("464f1de2b33d1bf9961fbab1e604f17399c9adb14851db82fab2e976f7aed3fe");
		SecondaryButton.SetTooltip(CommandFactory.CancelCommand.GetText());
		SecondaryButton.SetHint(string.Empty);
		SecondaryButton.SetRole(MessageBoxIcon.Secondary);
	}

	public string GetCaption()
	{
		return caption;
	}

	public void SetCaption(string value)
	{
		caption = value;
	}

	public int? GetMinWidth()
	{
		return minWidth;
	}

	public void SetMinWidth(int? value)
	{
		minWidth = value;
	}

	public int? GetMaxWidth()
	{
		return maxWidth;
	}

	public void SetMaxWidth(int? value)
	{
		maxWidth = value;
	}

	public string GetTooltip()
	{
		return tooltip;
	}

	public void SetTooltip(string value)
	{
		tooltip = value;
	}

	public string GetHint()
	{
		return hint;
	}

	public void SetHint(string value)
	{
		hint = value;
	}

	public MessageBoxIcon GetRole()
	{
		return role;
	}

	public void SetRole(MessageBoxIcon value)
	{
		role = value;
	}

	public Action GetOnClick()
	{
		return onClick;
	}

	public void SetOnClick(Action value)
	{
		onClick = value;
	}

	public MessageBoxButtonAction[] GetItems()
	{
		return items;
	}

	public void SetItems(MessageBoxButtonAction[] value)
	{
		items = value;
	}
}
internal sealed class CustomElementNode : XmlElementBase
{
	[SpecialName]
	public override string GetElementName()
	{
		// Reports the full type name of LayerInfo as the element name used by the base class.
		// ToXml adds nothing to the base output.
		return typeof(LayerInfo).FullName;
	}

	public override XElement ToXml()
	{
		return base.ToXml();
	}
}
internal static class NodeConverter
{
	/// <summary>
	/// A null node maps to null. CanWrite becomes the enabled flag, and a missing ParentID stays a
	/// null parent. Drawing metadata ids become the included list and model metadata ids become the
	/// excluded list.
	/// </summary>
	internal static ModelFilter ToNode(MetadataNode node)
	{
		if (node == null)
		{
			return null;
		}
		ModelFilter filter = new ModelFilter();
		filter.Name = node.Name;
		filter.SetIsEnabled(node.CanWrite);
		filter.SetModelId((LongId)node.ID);
		long? parentID = node.ParentID;
		filter.SetParentId((!parentID.HasValue) ? null : new LongId?((LongId)parentID.GetValueOrDefault()));
		filter.SetIncludedIds(IdConversionExtensions.ToIdList(node.RequiredDrawingMetadata));
		filter.SetExcludedIds(IdConversionExtensions.ToIdList(node.RequiredModelMetadata));
		return filter;
	}
}
