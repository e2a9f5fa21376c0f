/*
 * Holds one shape as points, a flat list of index pairs for edges and index triples for triangles,
 * and optional holes plus embedded bytes. The transform methods change the points in place, and
 * layout grows a shared bounding box. ToXml and FromXml convert the shape to and from XML
 * attributes of comma-separated lists. Parse builds a contour from a token array and triangulates
 * any face that has more than three corners. AddPoints and AddContours append geometry and shift
 * each new index by the number of points already stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

internal sealed partial class Contour : FormElement
{
	public int EndDepth;

	/// <summary>
	/// When non-null, ToXml writes these bytes as Base64, and only then are Holes written too.
	/// </summary>
	public byte[] EmbeddedData;

	public double Thickness;

	public ContourKind Kind;

	public bool IsLocked;

	/// <summary>
	/// Pen and brush are reached only through the Get/Set methods below, and the XML round trip
	/// doesn't carry them.
	/// </summary>
	private BrushStyle brush;

	private PenStyle pen;

	public List<Vector2D> Points = new List<Vector2D>();

	/// <summary>
	/// Read in groups of three; each entry is an index into Points.
	/// </summary>
	public List<int> Triangles = new List<int>();

	/// <summary>
	/// Read in consecutive pairs of indices into Points; CollectItems emits one point per entry.
	/// </summary>
	public List<int> Edges = new List<int>();

	/// <summary>
	/// Serialized and read back only alongside EmbeddedData.
	/// </summary>
	public List<Vector2D> Holes = new List<Vector2D>();

	/// <summary>
	/// ToXml writes an attribute only when this is false, and FromXml sets false whenever that
	/// attribute exists, whatever its value.
	/// </summary>
	public bool IsClosed = true;

	public bool IsVisible = true;

	/// <summary>
	/// Depth, Order and Revision are inherited members; the geometry lists start empty.
	/// </summary>
	public Contour(int depth, int endDepth, double thickness, int order, byte[] embeddedData = null, bool isLocked = false, uint? revision = null)
	{
		this.Depth = depth;
		this.EndDepth = endDepth;
		this.Thickness = thickness;
		this.Order = order;
		this.EmbeddedData = embeddedData;
		this.IsLocked = isLocked;
		this.Revision = revision;
	}

	/// <summary>
	/// Translates every point in place; Holes and Thickness are left unchanged.
	/// </summary>
	public override void AddAssembly(Vector2D offset)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] += offset;
		}
	}

	/// <summary>
	/// Thickness is scaled with the points so the half-thickness padding in CalculateLayout stays
	/// proportional; Holes are not scaled.
	/// </summary>
	public override void SetScale(double factor)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] *= factor;
		}
		this.Thickness *= factor;
	}

	/// <summary>
	/// Rotates each point by angle around center rather than scaling it.
	/// </summary>
	public override void ScaleAssembly(double angle, Vector2D center)
	{
		for (int i = 0; i < this.Points.Count; i++)
		{
			this.Points[i] = this.Points[i].RotatedAround(angle, center);
		}
	}

	/// <summary>
	/// With edges present, the box is widened by half the thickness on every side, e.g. points
	/// (0,0) and (10,4) with thickness 2 give (-1,-1) to (11,5). Without edges, only the raw points
	/// count.
	/// </summary>
	public override void CalculateLayout(BoundingBox2 bounds)
	{
		BoundingBox2 box = new BoundingBox2();
		foreach (Vector2D point in this.Points)
		{
			box.Include(point);
		}
		if (this.Edges.Count > 0)
		{
			box.Include(box.Min - new Vector2D(this.Thickness / 2d, this.Thickness / 2d));
			box.Include(box.Max + new Vector2D(this.Thickness / 2d, this.Thickness / 2d));
		}
		bounds.Include(box);
	}

	/// <summary>
	/// A point shared by two edges is added twice, each time paired with this contour's Depth.
	/// </summary>
	public override void CollectItems(ref List<Vector2D> points, ref List<int> depths, BoundingBox2 bounds)
	{
		foreach (int edge in this.Edges)
		{
			points.Add(this.Points[edge]);
			depths.Add(this.Depth);
		}
	}

	public override string ToString()
	{
		return string.Concat(
			ResourceStrings.LookupString(-337312285),
			JoinItems(this.Points),
			ResourceStrings.LookupString(-337320316),
			JoinItems(this.Edges),
			ResourceStrings.LookupString(-337320316),
			JoinItems(this.Triangles));
	}

	/// <summary>
	/// Optional attributes are left as null in the array, and XElement skips null content, so they
	/// are simply absent: Order only when requested, IsClosed only when false, Kind only when
	/// non-zero, IsLocked only when true, Revision only when set.
	/// </summary>
	public override XElement ToXml(bool includeOrder, int precision = 5)
	{
		string format = BuildIndent(precision);

		XName xname = ResourceStrings.LookupString(-337310878);
		object[] attributes = new object[11];
		attributes[0] = new XAttribute(ResourceStrings.LookupString(-337311061), this.Depth.ToString());
		attributes[1] = new XAttribute(ResourceStrings.LookupString(-337312297), this.EndDepth.ToString());
		attributes[2] = new XAttribute(ResourceStrings.LookupString(-337312315), this.Thickness.ToString(format, CultureInfo.InvariantCulture));
		attributes[3] = new XAttribute(ResourceStrings.LookupString(-337312715), JoinAssemblies(this.Points, precision));
		attributes[4] = new XAttribute(ResourceStrings.LookupString(-337312732), JoinItems(this.Triangles));
		attributes[5] = new XAttribute(ResourceStrings.LookupString(-337312748), JoinItems(this.Edges));
		attributes[6] = includeOrder ? new XAttribute(ResourceStrings.LookupString(-337310663), this.Order.ToString()) : null;
		attributes[7] = this.IsClosed ? null : new XAttribute(ResourceStrings.LookupString(-337312760), 0);
		attributes[8] = (int)this.Kind != 0 ? new XAttribute(ResourceStrings.LookupString(-337312642), (int)this.Kind) : null;
		attributes[9] = this.IsLocked ? new XAttribute(ResourceStrings.LookupString(-337312659), this.IsLocked.ToString()) : null;
		attributes[10] = this.Revision.HasValue
			? new XAttribute(ResourceStrings.LookupString(-337311075), this.Revision.Value.ToString())
			: null;
		XElement result = new XElement(xname, attributes);

		if (this.EmbeddedData != null)
		{
			result.Add(new XAttribute(ResourceStrings.LookupString(-337312676), Convert.ToBase64String(this.EmbeddedData)));
			if (this.Holes.Count > 0)
			{
				result.Add(new XAttribute(ResourceStrings.LookupString(-337312690), JoinAssemblies(this.Holes, precision)));
			}
		}

		return result;
	}

	/// <summary>
	/// Depth, EndDepth, Thickness, points, triangles and edges must be present, since .Value is
	/// read on each of them directly. Order comes from the parameter even when the XML holds one.
	/// </summary>
	internal static Contour FromXml(XElement element, int order)
	{
		Contour result = new Contour(
			int.Parse(element.Attribute(ResourceStrings.LookupString(-337311061)).Value),
			int.Parse(element.Attribute(ResourceStrings.LookupString(-337312297)).Value),
			double.Parse(element.Attribute(ResourceStrings.LookupString(-337312315)).Value, CultureInfo.InvariantCulture),
			order, null, false, null);
		if (element.Attribute(ResourceStrings.LookupString(-337311075)) != null)
		{
			result.Revision = uint.Parse(element.Attribute(ResourceStrings.LookupString(-337311075)).Value);
		}
		// RemoveEmptyEntries turns an empty attribute into an empty list; each token goes to
		// Vector2D.Parse or int.Parse as one item.
		string[] points = element.Attribute(ResourceStrings.LookupString(-337312715)).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		string[] triangles = element.Attribute(ResourceStrings.LookupString(-337312732)).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		string[] edges = element.Attribute(ResourceStrings.LookupString(-337312748)).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		result.Points = points.Select(text => Vector2D.Parse(text)).ToList();
		result.Triangles = triangles.Select(text => int.Parse(text)).ToList();
		result.Edges = edges.Select(text => int.Parse(text)).ToList();
		if (element.Attribute(ResourceStrings.LookupString(-337312760)) != null)
		{
			result.IsClosed = false;
		}
		if (element.Attribute(ResourceStrings.LookupString(-337312642)) != null)
		{
			result.Kind = (ContourKind)int.Parse(element.Attribute(ResourceStrings.LookupString(-337312642)).Value);
		}
		XAttribute locked = element.Attribute(ResourceStrings.LookupString(-337312659));
		if (locked != null)
		{
			// Text that doesn't parse leaves IsLocked false.
			bool.TryParse(locked.Value, out result.IsLocked);
		}
		XAttribute data = element.Attribute(ResourceStrings.LookupString(-337312676));
		if (data != null)
		{
			result.EmbeddedData = Convert.FromBase64String(data.Value);
			if (element.Attribute(ResourceStrings.LookupString(-337312690)) != null)
			{
				string[] holes = element.Attribute(ResourceStrings.LookupString(-337312690)).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				result.Holes = holes.Select(text => Vector2D.Parse(text)).ToList();
			}
		}
		return result;
	}

	public override bool IsValid()
	{
		return false;
	}

	/// <summary>
	/// list[0] is not read; tokens 1–4 are depth, end depth, thickness and order, 5 and 6 are the
	/// point and index counts, and x,y pairs follow from 7. With two points the coordinates sit at
	/// 7–10 and the face records start at 11.
	/// </summary>
	public static Contour Parse(string[] list, bool hasArrow)
	{
		Contour result = new Contour(int.Parse(list[1]), int.Parse(list[2]), double.Parse(list[3], NumberFormats.Invariant), int.Parse(list[4]), null, false, null);
		// Both depths get the same mask ORed in.
		if (hasArrow)
		{
			result.Depth |= -16777216;
			result.EndDepth |= -16777216;
		}
		int pointCountIndex = 5;
		int indexCountIndex = 6;
		int pointCount = int.Parse(list[pointCountIndex]);
		int indexCount = int.Parse(list[indexCountIndex]);
		for (int i = 0; i < pointCount; i++)
		{
			result.Points.Add(new Vector2D(double.Parse(list[pointCountIndex + 2 + i * 2], NumberFormats.Invariant), double.Parse(list[pointCountIndex + 3 + i * 2], NumberFormats.Invariant)));
		}
		int position = 0;
		int indexStart = indexCountIndex + 1 + pointCount * 2;
		List<List<Vector2D>> rings = new List<List<Vector2D>>();
		rings.Add(new List<Vector2D>());
		// indexCount covers the whole face section, size tokens included. Each face is a size,
		// read as its absolute value, followed by that many point indices.
		while (indexCount > position)
		{
			int faceSize = int.Parse(list[indexStart + position++]);
			faceSize = Math.Abs(faceSize);
			if (faceSize == 3)
			{
				result.Triangles.Add(int.Parse(list[indexStart + position++]));
				result.Triangles.Add(int.Parse(list[indexStart + position++]));
				result.Triangles.Add(int.Parse(list[indexStart + position++]));
			}
			else
			{
				// The single ring is reused and cleared for each face that is not a triangle.
				rings[0].Clear();
				int[] faceIndices = new int[faceSize];
				for (int j = 0; j < faceSize; j++)
				{
					faceIndices[j] = int.Parse(list[indexStart + position++]);
					rings[0].Add(result.Points[faceIndices[j]]);
				}
				// Results are local to the face, so they are mapped back through faceIndices. For
				// a face 5,6,7,8, a local 2 becomes 7.
				foreach (int item in VertexIndexer.ComputeIndices(rings, default(ComparisonOp)))
				{
					result.Triangles.Add(faceIndices[item]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Needs at least one point, because first and last are compared by index. The edges chain
	/// consecutive points without a closing edge from the last point back to the first.
	/// </summary>
	public void AddPoints(List<Vector2D> points, bool addCloseLine, bool addLinks)
	{
		int count = this.Points.Count;
		this.Points.AddRange(points);
		if (addCloseLine)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{
				this.Edges.Add(i + count);
				this.Edges.Add(i + 1 + count);
			}
		}
		// The duplicate closing point is removed from the caller's list after AddRange, so Points
		// keeps it while the triangulator doesn't see it. The indices still match, because the
		// shortened list is a prefix of the block just added.
		if (points[points.Count - 1] == points[0])
		{
			points.RemoveAt(points.Count - 1);
		}
		if (addLinks)
		{
			int[] triangleIndices = new PolygonTriangulator().Triangulate(points.ToArray(), false);
			foreach (int item in triangleIndices)
			{
				this.Triangles.Add(item + count);
			}
		}
	}

	/// <summary>
	/// Consecutive duplicate points are removed in place from the caller's lists.
	/// </summary>
	public void AddContours(List<List<Vector2D>> contours, bool addCloseLines, bool addLinks)
	{
		if (!addCloseLines && !addLinks)
		{
			return;
		}
		foreach (List<Vector2D> contour in contours)
		{
			int i = 1;
			while (i < contour.Count)
			{
				if (contour[i - 1] == contour[i])
				{
					contour.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
		if (!addCloseLines)
		{
			// With only links requested, contours with fewer than three points are dropped; with
			// close lines they are all kept.
			contours = (from contour in contours
						where contour.Count > 2
						select contour).ToList<List<Vector2D>>();
		}
		int offset = this.Points.Count;
		foreach (List<Vector2D> contour in contours)
		{
			if (addCloseLines)
			{
				for (int j = 0; j < contour.Count - 1; j++)
				{
					// Points.Count is read before each AddRange, so each contour's edges index its
					// own block.
					this.Edges.Add(this.Points.Count + j);
					this.Edges.Add(this.Points.Count + j + 1);
				}
			}
			this.Points.AddRange(contour);
		}
		if (addLinks)
		{
			// The indices cover all contours concatenated and are shifted by the point count
			// captured before appending. With 4 existing points, index 0 becomes 4.
			int[] triangleIndices = VertexIndexer.ComputeIndices(contours, default(ComparisonOp));
			if (offset > 0)
			{
				triangleIndices = Array.ConvertAll(triangleIndices, item => item + offset);
			}
			this.Triangles.AddRange(triangleIndices);
		}
	}

	public PenStyle GetPen()
	{
		return this.pen;
	}

	public void SetPen(PenStyle value)
	{
		this.pen = value;
	}

	public BrushStyle GetBrush()
	{
		return this.brush;
	}

	public void SetBrush(BrushStyle value)
	{
		this.brush = value;
	}
}
