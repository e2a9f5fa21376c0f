/*
 * Holds a 2D shape as a vertex list, with triangle index triples and edge index pairs that point
 * into it, plus a thickness, level and optional payload. Translate, scale and rotate change the
 * vertices in place. A shape is built from a split text record (Parse), from point paths
 * (AddPoints, AddPolygons) or from an XML element (FromXml6). ToElement writes the element back
 * with the same attribute keys FromXml6 reads. InitState adds the shape's extent to shared bounds,
 * and CollectEntries supplies edge vertices tagged with Order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

internal sealed partial class PolygonShape : XmlElementBase2
{
	/// <summary>
	/// Shared vertex pool. Triangles holds indices into it three per face, and Edges holds them two
	/// per segment, so appending points must offset any new indices.
	/// </summary>
	public List<Point2D> Points = new List<Point2D>();

	public List<int> Triangles = new List<int>();

	public List<int> Edges = new List<int>();

	public int Level;

	public byte[] Payload;

	public List<Point2D> ExtraPoints = new List<Point2D>();

	public double Thickness;

	public bool Selectable = true;

	public PolygonShape.ShapeKind Kind;

	public bool Flagged;

	public bool Enabled = true;

	private ElementStyle style;

	private ElementTag tag;

	/// <summary>
	/// material_ptr becomes the base Order, id becomes the base Depth and hash_code becomes the
	/// optional color.
	/// </summary>
	public PolygonShape(int material_ptr, int system_id, double diameter, int id, byte[] image_data = null, bool parallel = false, uint? hash_code = null)
	{
		base.Order = material_ptr;
		this.Level = system_id;
		this.Thickness = diameter;
		base.Depth = id;
		this.Payload = image_data;
		this.Flagged = parallel;
		base.OptionalColor = hash_code;
	}

	public override void ApplyEntry(Point2D translation)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] += translation;
		}
	}

	public override void ApplyScalar(double scalar)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] *= scalar;
		}
		// Thickness is scaled along with the points so stroke width keeps its proportion; rotation
		// and translation leave it unchanged.
		this.Thickness *= scalar;
	}

	public override void Rotate(double radians, Point2D axis)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] = this.Points[i].RotatedAround(radians, axis);
		}
	}

	public override void InitState(BoundingBox3 bounds)
	{
		BoundingBox3 box = new BoundingBox3();
		foreach (Point2D point in this.Points)
		{
			box.Extend(point);
		}
		// Only stroked shapes grow by half the thickness on every side. For example, thickness 2
		// with points spanning (0,0) to (10,5) gives a box of (-1,-1) to (11,6).
		if (this.Edges.Count > 0)
		{
			box.Extend(box.Min - new Point2D(this.Thickness / 2.0, this.Thickness / 2.0));
			box.Extend(box.Max + new Point2D(this.Thickness / 2.0, this.Thickness / 2.0));
		}
		bounds.Extend(box);
	}

	public override void CollectEntries(ref List<Point2D> item_points, ref List<int> item_indexes, BoundingBox3 range)
	{
		// Each edge index adds its vertex separately, so a vertex shared by two segments is added
		// twice, each time tagged with Order.
		foreach (int num in this.Edges)
		{
			item_points.Add(this.Points[num]);
			item_indexes.Add(base.Order);
		}
	}

	public override string ToString()
	{
		// The label comes first, then points, edges and triangles, with the same pooled separator
		// between the lists.
		string[] array = new string[6];
		array[0] = StringPool.GetString(744476434);
		array[1] = XmlElementBase2.JoinItems<Point2D>(this.Points);
		array[2] = StringPool.GetString(744369574);
		array[3] = XmlElementBase2.JoinItems<int>(this.Edges);
		array[4] = StringPool.GetString(744369574);
		array[5] = XmlElementBase2.JoinItems<int>(this.Triangles);
		return string.Concat(array);
	}

	public override bool IsReady()
	{
		// Returns false for every shape.
		return false;
	}

	/// <summary>
	/// Token layout: [1] order, [2] level, [3] thickness, [4] depth, [5] point count, [6]
	/// face-token count. Point coordinates follow from index 7, then the face records.
	/// </summary>
	public static PolygonShape Parse(string[] line_chunks, bool flip_handedness)
	{
		PolygonShape polygon = new PolygonShape(int.Parse(line_chunks[1]), int.Parse(line_chunks[2]), double.Parse(line_chunks[3], Culture.Provider), int.Parse(line_chunks[4]), null, false, null);
		if (flip_handedness)
		{
			// ORs the top eight bits of Order and Level to ones and keeps the low 24 bits.
			polygon.Order |= unchecked((int)0xFF000000);
			polygon.Level |= unchecked((int)0xFF000000);
		}
		int pointCountIndex = 5;
		int tokenCountIndex = 6;
		int pointCount = int.Parse(line_chunks[pointCountIndex]);
		int tokenCount = int.Parse(line_chunks[tokenCountIndex]);
		for (int p = 0; p < pointCount; p++)
		{
			// Point p reads x at 7+2p and y at 8+2p. With two points, the coordinates fill 7..10
			// and the faces start at 11.
			double x = double.Parse(line_chunks[pointCountIndex + 2 + p * 2], Culture.Provider);
			double y = double.Parse(line_chunks[pointCountIndex + 3 + p * 2], Culture.Provider);
			polygon.Points.Add(new Point2D(x, y));
		}
		int read = 0;
		int start = tokenCountIndex + 1 + pointCount * 2;
		List<List<Point2D>> list = new List<List<Point2D>>();
		list.Add(new List<Point2D>());
		// Each face record is a size token followed by that many point indices. read counts every
		// consumed token, size tokens included, and the sign of the size is dropped.
		while (tokenCount > read)
		{
			int size = int.Parse(line_chunks[start + read++]);
			size = Math.Abs(size);
			if (size == 3)
			{
				polygon.Triangles.Add(int.Parse(line_chunks[start + read++]));
				polygon.Triangles.Add(int.Parse(line_chunks[start + read++]));
				polygon.Triangles.Add(int.Parse(line_chunks[start + read++]));
			}
			else
			{
				// Any face that isn't a triangle is triangulated as a single ring. The
				// triangulator's indices are positions within the face, so they are mapped back
				// through array. For example, face indices 5,6,7,8 with a result of 0,1,2 add
				// 5,6,7.
				list[0].Clear();
				int[] array = new int[size];
				for (int i = 0; i < size; i++)
				{
					array[i] = int.Parse(line_chunks[start + read++]);
					list[0].Add(polygon.Points[array[i]]);
				}
				foreach (int index in GeometryLayout.Triangulate(list, default(ComparisonKind)))
				{
					polygon.Triangles.Add(array[index]);
				}
			}
		}
		return polygon;
	}

	public void AddPoints(List<Point2D> path, bool close_shape, bool has_1_outer_triangle)
	{
		// count is the vertex total before appending, and every new edge and triangle index is
		// offset by it.
		int count = this.Points.Count;
		this.Points.AddRange(path);
		if (close_shape)
		{
			// Links consecutive points only, giving path.Count-1 segments, so the ring closes only
			// if the path repeats its first point.
			for (int i = 0; i < path.Count - 1; i++)
			{
				this.Edges.Add(i + count);
				this.Edges.Add(i + 1 + count);
			}
		}
		// A repeated closing point is removed from the caller's list before triangulation, but
		// Points already keeps it because AddRange ran first.
		if (path[path.Count - 1] == path[0])
		{
			path.RemoveAt(path.Count - 1);
		}
		if (has_1_outer_triangle)
		{
			foreach (int num in new PolygonTriangulator().Triangulate(path.ToArray(), false))
			{
				this.Triangles.Add(num + count);
			}
		}
	}

	public void AddPolygons(List<List<Point2D>> polygons, bool close_shape, bool has_1_outer_triangle)
	{
		// Does nothing unless edges or triangles are wanted.
		if (!close_shape && !has_1_outer_triangle)
		{
			return;
		}
		foreach (List<Point2D> list in polygons)
		{
			// Removes consecutive duplicate points from each caller ring in place.
			int num = 1;
			while (num < list.Count)
			{
				if (list[num - 1] == list[num])
				{
					list.RemoveAt(num);
				}
				else
				{
					num++;
				}
			}
		}
		// When only triangulating, rings with two or fewer points are dropped because they enclose
		// no area; with close_shape on, they are kept.
		if (!close_shape)
		{
			polygons = (from p in polygons
			where p.Count > 2
			select p).ToList<List<Point2D>>();
		}
		int count = this.Points.Count;
		foreach (List<Point2D> list2 in polygons)
		{
			if (close_shape)
			{
				for (int i = 0; i < list2.Count - 1; i++)
				{
					// Points.Count is read before each ring is appended, so each ring's edges
					// index that ring's own vertices.
					this.Edges.Add(this.Points.Count + i);
					this.Edges.Add(this.Points.Count + i + 1);
				}
			}
			this.Points.AddRange(list2);
		}
		if (has_1_outer_triangle)
		{
			// All rings are triangulated together, and the result is offset by the vertex count
			// before the call. For example, with 4 prior points a result of 0,1,2 becomes 4,5,6.
			int[] collection = GeometryLayout.Triangulate(polygons, default(ComparisonKind));
			if (count > 0)
			{
				collection = Array.ConvertAll<int, int>(collection, (int _) => _ + count);
			}
			this.Triangles.AddRange(collection);
		}
	}

	public override XElement ToElement(bool include_id, int floating_precision = 5)
	{
		string format = XmlElementBase2.MakeIndent(floating_precision);
		// Optional slots are left null, and the XElement constructor skips null content, so those
		// attributes are left out. Selectable is written only when false (as 0), Kind only when
		// not the default, Flagged only when true, and the color only when set.
		object[] array = new object[11];
		array[0] = new XAttribute(StringPool.GetString(744473050), base.Order.ToString());
		array[1] = new XAttribute(StringPool.GetString(744476422), this.Level.ToString());
		array[2] = new XAttribute(StringPool.GetString(744476472), this.Thickness.ToString(format, CultureInfo.InvariantCulture));
		array[3] = new XAttribute(StringPool.GetString(744476456), XmlElementBase2.JoinItems(this.Points, floating_precision));
		array[4] = new XAttribute(StringPool.GetString(744476507), XmlElementBase2.JoinItems<int>(this.Triangles));
		array[5] = new XAttribute(StringPool.GetString(744476491), XmlElementBase2.JoinItems<int>(this.Edges));
		array[6] = (include_id ? new XAttribute(StringPool.GetString(744474412), base.Depth.ToString()) : null);
		array[7] = (this.Selectable ? null : new XAttribute(StringPool.GetString(744476543), 0));
		array[8] = (this.Kind != default(PolygonShape.ShapeKind) ? new XAttribute(StringPool.GetString(744476529), (int)this.Kind) : null);
		array[9] = (this.Flagged ? new XAttribute(StringPool.GetString(744476512), this.Flagged.ToString()) : null);
		array[10] = (base.OptionalColor.HasValue ? new XAttribute(StringPool.GetString(744473040), base.OptionalColor.Value.ToString()) : null);
		XElement xelement = new XElement(StringPool.GetString(744472725), array);
		// Extra points are written only together with a payload, mirroring FromXml6, which reads
		// them only then.
		if (this.Payload != null)
		{
			xelement.Add(new XAttribute(StringPool.GetString(744476563), Convert.ToBase64String(this.Payload)));
			if (this.ExtraPoints.Count > 0)
			{
				xelement.Add(new XAttribute(StringPool.GetString(744476545), XmlElementBase2.JoinItems(this.ExtraPoints, floating_precision)));
			}
		}
		return xelement;
	}

	internal static PolygonShape FromXml6(XElement curve, int id)
	{
		// The order, level, thickness, points, triangles and edges attributes are required, and a
		// missing one throws when its Value is read. Depth comes from the caller's id, not from
		// the element.
		PolygonShape polygon = new PolygonShape(int.Parse(curve.Attribute(StringPool.GetString(744473050)).Value), int.Parse(curve.Attribute(StringPool.GetString(744476422)).Value), double.Parse(curve.Attribute(StringPool.GetString(744476472)).Value, CultureInfo.InvariantCulture), id, null, false, null);
		if (curve.Attribute(StringPool.GetString(744473040)) != null)
		{
			polygon.OptionalColor = new uint?(uint.Parse(curve.Attribute(StringPool.GetString(744473040)).Value));
		}
		string[] array = curve.Attribute(StringPool.GetString(744476456)).Value.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		string[] array2 = curve.Attribute(StringPool.GetString(744476507)).Value.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		string[] array3 = curve.Attribute(StringPool.GetString(744476491)).Value.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		polygon.Points = (from text in array
		select Point2D.Parse(text)).ToList<Point2D>();
		polygon.Triangles = (from text in array2
		select int.Parse(text)).ToList<int>();
		polygon.Edges = (from text in array3
		select int.Parse(text)).ToList<int>();
		// The attribute's presence alone makes the shape unselectable, whatever its value.
		if (curve.Attribute(StringPool.GetString(744476543)) != null)
		{
			polygon.Selectable = false;
		}
		if (curve.Attribute(StringPool.GetString(744476529)) != null)
		{
			polygon.Kind = (PolygonShape.ShapeKind)int.Parse(curve.Attribute(StringPool.GetString(744476529)).Value);
		}
		XAttribute xattribute = curve.Attribute(StringPool.GetString(744476512));
		if (xattribute != null)
		{
			// Text that is not a valid bool leaves Flagged false.
			bool.TryParse(xattribute.Value, out polygon.Flagged);
		}
		XAttribute xattribute2 = curve.Attribute(StringPool.GetString(744476563));
		if (xattribute2 != null)
		{
			polygon.Payload = Convert.FromBase64String(xattribute2.Value);
			if (curve.Attribute(StringPool.GetString(744476545)) != null)
			{
				string[] array4 = curve.Attribute(StringPool.GetString(744476545)).Value.Split(new char[]
				{
					','
				}, StringSplitOptions.RemoveEmptyEntries);
				polygon.ExtraPoints = (from text in array4
				select Point2D.Parse(text)).ToList<Point2D>();
			}
		}
		return polygon;
	}

	public ElementTag GetTag()
	{
		return this.tag;
	}

	public void SetTag(ElementTag tag)
	{
		this.tag = tag;
	}

	public ElementStyle GetStyle()
	{
		return this.style;
	}

	public void SetStyle(ElementStyle style)
	{
		this.style = style;
	}
}
