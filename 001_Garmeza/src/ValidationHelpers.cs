/*
 * Provides 2D geometry helpers and plain data holders. BoundingBox3 is a rectangle on long
 * coordinates with size, containment, intersection and corner queries. Polygon2 keeps its vertex
 * list together with a BoundingBox2 that grows through Include as points arrive. It derives
 * centroid, area and perimeter from the vertices, tests points and segments, and sorts overlap
 * with another polygon or a box into -1, 0 or 1. It also converts to and from XML. ProjectNode and
 * ProjectInfo2 only store values through accessors, with no checks.
 */
using System;
using System.Collections.Generic;


using System.IO.Compression;
using System.Linq;


using System.Text.Json;
using System.Windows;


internal struct BoundingBox3 {
	public long MinX,
	MinY,
	MaxX,
	MaxY;
	public BoundingBox3 (long minX, long minY, long maxX, long maxY) {
		MinX = minX;
		MinY = minY;
		MaxX = maxX;
		MaxY = maxY;
	}
	/// <summary>
	/// With true every bound is zero; with false Min is long.MaxValue and Max is long.MinValue, so
	/// IsEmpty reports true for it.
	/// </summary>
	public BoundingBox3 (bool reset) {
		if (reset) {
			MinX = 0;
			MinY = 0;
			MaxX = 0;
			MaxY = 0;
		} else {
			//uninitialized状態
			MinX = MinY = long.MaxValue;
			MaxX = MaxY = long.MinValue;
		}
	}
	public BoundingBox3 (BoundingBox3 other) {
		MinX = other.MinX;
		MinY = other.MinY;
		MaxX = other.MaxX;
		MaxY = other.MaxY;
	}

	public long Width () {
		return MaxX - MinX;
	}
	/// <summary>
	/// Only the max edge moves; MinX stays fixed, and SetHeight works the same way on Y.
	/// </summary>
	public void SetWidth (long width) {
		MaxX = MinX + width;
	}
	public long Height () {
		return MaxY - MinY;
	}

	public void SetHeight (long height) {
		MaxY = MinY + height;
	}

	/// <summary>
	/// A box with zero or negative extent on either axis counts as empty, e.g. X from 3 to 3 with
	/// height 5 returns true.
	/// </summary>
	public bool IsEmpty () {
		if (MaxY > MinY) {
			return MaxX <= MinX;
		}

		return true;
	}

	public LongPoint Center () {
		// Integer division truncates toward zero: X bounds 1 and 4 give 2, and -3 and 0 give -1.
		return new LongPoint((MinX + MaxX) / 2, (MinY + MaxY) / 2);
	}

	public bool Contains (LongPoint cp) {
		// The test is strict, so points on an edge are outside.
		if (cp.X > MinX && cp.X < MaxX && cp.Y > MinY && cp.Y < MaxY) {
			return true;

		}
		return false;

	}
	public bool Contains (BoundingBox3 cp) {
		// Strict too, so a box equal to this one is not contained.
		if (cp.MinX > MinX && cp.MaxX < MaxX && cp.MinY > MinY && cp.MaxY < MaxY) {
			return true;
		}
		return false;

	}
	/// <summary>
	/// Uses &gt; rather than &gt;=, so boxes that only share an edge still intersect: MaxX 5
	/// against MinX 5 gives br_min 5 and br_max 5, which passes.
	/// </summary>
	public bool Intersects (BoundingBox3 check) {
		long br_min = Math.Max(MinX, check.MinX);
		long br_max = Math.Min(MaxX, check.MaxX);

		if (br_min > br_max) return false;

		double tb_min = Math.Max(MinY, check.MinY);
		double tb_max = Math.Min(MaxY, check.MaxY);

		if (tb_min > tb_max) return false;

		return true;
	}
	[SchemaVersion(1)]
	public ItemList GetCorners () {
		// Corners run min, (max X, min Y), max, (min X, max Y), going round the box in order.
		var ditList = new ItemList(4);
		ditList.Add(new LongPoint(MinX, MinY));
		ditList.Add(new LongPoint(MaxX, MinY));
		ditList.Add(new LongPoint(MaxX, MaxY));
		ditList.Add(new LongPoint(MinX, MaxY));
		return ditList;
	}
}
internal sealed class ProjectNode : IPluginItem {
	private LongId _itemContext;
	private string _name;
	private string _description;
	/// <summary>
	/// IsEnabled and SetEnabled read and write this field.
	/// </summary>
	private bool _covered;
	private bool _visible;
	private bool _selected;
	private long? _parentId;
	private DateTime? _modifiedAt;
	private List<PluginFeature> _pluginFeatures;
	/// <summary>
	/// Separate from _selected: GetSelected/SetSelected use that one, IsSelected/SetSelected2 use
	/// this one.
	/// </summary>
	private bool _isSelected;
	private long? _linkedId;
	private bool _locked;

	public LongId GetItemContext() {
		return _itemContext;
	}

	public void SetItemContext(LongId value) {
		_itemContext = value;
	}

	public string Name {
		get => _name;
		set => _name = value;
	}

	public string GetDescription() {
		return _description;
	}

	public void SetDescription(string value) {
		_description = value;
	}

	public bool IsEnabled() {
		return _covered;
	}

	public void SetEnabled(bool value) {
		_covered = value;
	}

	public bool IsVisible() {
		return _visible;
	}

	public void SetVisible(bool value) {
		_visible = value;
	}

	public bool GetSelected() {
		return _selected;
	}

	public void SetSelected(bool value) {
		_selected = value;
	}

	public long? GetParentId() {
		return _parentId;
	}

	public void SetParentId(long? value) {
		_parentId = value;
	}

	public DateTime? GetModifiedAt() {
		return _modifiedAt;
	}

	public void SetModifiedAt(DateTime? value) {
		_modifiedAt = value;
	}

	public List<PluginFeature> GetPluginFeatures() {
		return _pluginFeatures;
	}

	public void SetPluginFeatures(List<PluginFeature> value) {
		_pluginFeatures = value;
	}

	public bool IsSelected() {
		return _isSelected;
	}

	public void SetSelected2(bool value) {
		_isSelected = value;
	}

	public long? GetLinkedId() {
		return _linkedId;
	}

	public void SetLinkedId(long? value) {
		_linkedId = value;
	}

	public bool IsLocked() {
		return _locked;
	}

	public void SetLocked(bool value) {
		_locked = value;
	}
}

internal sealed class Polygon2 {
	private List<Vector2D> _points = new List<Vector2D>();
	private BoundingBox2 _spatialIndex = new BoundingBox2();

	public Polygon2(List<Vector2D> points) {
		// Keeps the caller's list object, so the caller sees later AddPoint calls and shares later
		// edits to the list.
		SetPoints(points);

		foreach (Vector2D point in points) {
			_spatialIndex.Include(point);
		}
	}

	public Polygon2() {
	}

	public List<Vector2D> GetPoints() {
		return _points;
	}

	private void SetPoints(List<Vector2D> value) {
		this._points = value;
	}
	public BoundingBox2 GetSpatialIndex() {
		return this._spatialIndex;
	}
	private void SetSpatialIndex(BoundingBox2 value) {
		this._spatialIndex = value;
	}
	/// <summary>
	/// 形状の重心を求める
	/// </summary>
	/// <returns></returns>
	public Vector2D GetCentroid() {
		// Averages the vertices, which is not the area centroid; a square (0,0),(2,0),(2,2),(0,2)
		// gives (1,1).
		var centroid = new Vector2D(0, 0);
		foreach (Vector2D point in GetPoints()) {
			centroid.X += point.X;
			centroid.Y += point.Y;
		}

		centroid.X /= GetPoints().Count;
		centroid.Y /= GetPoints().Count;
		return centroid;
	}
	/// <summary>
	/// 形状の面積を求める.
	/// </summary>
	/// <returns></returns>
	public double GetArea() {
		double area = 0d;
		for (int nW = 0; nW < GetPoints().Count; nW++) {
			// Shoelace sum with the modulo closing the ring: for that square the terms are 0, -4,
			// -4, 0, and abs(0.5 * -8) gives 4 whatever the winding.
			area += GetPoints()[(nW + 1) % GetPoints().Count].X * GetPoints()[nW].Y - GetPoints()[nW].X * GetPoints()[(nW + 1) % GetPoints().Count].Y;
		}
		area = Math.Abs(0.5f * area);
		return area;
	}
	public double GetPerimeter() {
		// 形状の輪郭長さを求める//
		double perimeter = 0;

		for (int i = 0; i < GetPoints().Count; i++) {
			// The modulo adds the closing edge from the last vertex back to the first.
			Vector2D next = GetPoints()[(i + 1) % GetPoints().Count];
			perimeter += next.DistanceTo(GetPoints()[i]);
		}
		return perimeter;
	}
	public void AddPoint(Vector2D pt) {
		_points.Add(pt);
		this._spatialIndex.Include(pt);
	}
	private bool IsPointInsideByCrossing(Vector2D pt) {
		if (GetPoints().Count <= 2) return false;
		var result = false;
		var prev = GetPoints()[GetPoints().Count - 1];//始点＃＃
		var cur = GetPoints()[0];

		//始点の上かどうか＃＃
		var startAbobe = prev.Y >= pt.Y;//この点より上
		for (int i = 1; i < GetPoints().Count; i++) {
			var endAbove = cur.Y >= pt.Y;
			if ((startAbobe != endAbove) && (cur.Y - pt.Y) * (prev.X - cur.X) >= ((cur.X - pt.X) * (prev.Y - cur.Y)) == endAbove)
				result = !result;
			startAbobe = endAbove;

			prev = cur;
			cur = GetPoints()[i];
		}
		return result;
	}
	/// <summary>
	/// 指定した点がポリゴンの内側にあるかどうか
	/// </summary>
	/// <param name="point">調べる点</param>
	/// <returns>内側にあるか</returns>
	public bool ContainsPoint(Vector2D point) {
		bool inside = false;

		// Even-odd ray test: each edge above the point that spans its X toggles inside.
		if (GetPoints().Count < 3) return false;

		var oldPoint = new Vector2D(
			GetPoints()[GetPoints().Count - 1].X, GetPoints()[GetPoints().Count - 1].Y);
		for (int nW = 0; nW < GetPoints().Count; nW++) {
			var newPoint = new Vector2D(
				GetPoints()[nW].X, GetPoints()[nW].Y);
			Vector2D p1, p2;
			if (newPoint.X > oldPoint.X) {
				p1 = oldPoint;
				p2 = newPoint;
			} else {
				p1 = newPoint;
				p2 = oldPoint;
			}
			//点Xが近傍頂点間のYに入っていて、
			// 頂点間を結ぶ線分の左側にあり、 
			if (newPoint.X < point.X == point.X <= oldPoint.X
			  && (point.Y - p1.Y) * (p2.X - p1.X)
			   < (p2.Y - p1.Y) * (point.X - p1.X)) {
				// フィルタ領域内にあるかどうかの判定の結果を反転しているのです
				inside = !inside;
			}

			oldPoint = newPoint;
		}

		return inside;
	}
	/// <summary>
	/// polyがthisの子(結線を含む)かどうかを調べる
	/// </summary>
	/// <param name="poly">調査対象のもの</param>
	/// <returns>-1 関係なし 0 交差、またはthisがpolyの内側 1 polyがthisの内側</returns>
	public int CompareOverlap(Polygon2 poly) {

		// Any proper crossing between edges returns 0 at once; touching ends and parallel edges
		// are not crossings, as IntersectSegments rejects them.
		for (int nW = 0; nW < _points.Count; nW++) {
			var start = _points[nW];
			var end = _points[(nW + 1) % _points.Count];
			for (int i = 0; i < poly.GetPoints().Count; i++) {
				var other = poly.GetPoints()[i];
				var otherEnd = poly.GetPoints()[(i + 1) % poly.GetPoints().Count];
				var Intersect = IntersectSegments(start, end, other, otherEnd);
				if (Intersect != null) {
					return 0;
				}
			}
		}

		foreach (var pt in this.GetPoints()) {
			// Only this polygon's first vertex is tested; 0 results when poly contains it.
			if (poly.ContainsPoint(GetPoints()[0])) {
				return 0;
			}
		}

		foreach (var pt in poly.GetPoints()) {
			// Reached only with no crossing; 1 means a vertex of poly lies inside this polygon.
			if (this.ContainsPoint(pt))

			{
				return 1;
			}
		}
		return -1;
	}


	public int CompareWithBox(BoundingBox2 ad) {
		// Cheap reject on the bounding boxes before building the box polygon.
		if (!_spatialIndex.Intersects(ad)) {
			return -1;//turn - 1means they are not colliding obviously
		}
		Polygon2 yPositive = new Polygon2();
		yPositive.AddPoint(ad.Min);
		yPositive.AddPoint(new Vector2D(ad.Min.X, ad.Max.Y));
		yPositive.AddPoint(ad.Max);
		yPositive.AddPoint(new Vector2D(ad.Max.X, ad.Min.Y));
		return CompareOverlap(yPositive);
	}
	//二つの線を表す点から交点を返す
	public static Vector2D? IntersectSegments(Vector2D prevA, Vector2D curA, Vector2D prevB, Vector2D curB) {
		// 微小な値
		double eps1 = 0.000_02;

		//使用する各ベクトルを求める
		var vA = curA - prevA;
		var vB = curB - prevB;
		var vAB = prevB - prevA;

		// These are perpendicular dot products, i.e. signed 2D cross products; crsA / crsAB is the
		// parameter along B.
		double crsA = Vector2D.Dot(vAB, new Vector2D(-vA.Y, vA.X));
		double crsB = Vector2D.Dot(vAB, new Vector2D(-vB.Y, vB.X));
		double crsAB = Vector2D.Dot(vA, new Vector2D(-vB.Y, vB.X));

		// Both cross products must stay strictly within (0, crsAB) by the eps margin, so
		// near-endpoint touches return null. When crsAB is 0 (parallel), the else tests always
		// fail, so parallel segments return null too. The margin is not normalised, so it scales
		// with segment length.
		if (crsAB > 0) {
			if (crsA < eps1 || crsA + eps1 > crsAB) {
				return null;
			}
			if (crsB < eps1 || crsB + eps1 > crsAB) {
				return null;
			}
		} else {
			if (crsA + eps1 > 0 || crsA < crsAB + eps1) {
				return null;
			}
			if (crsB + eps1 > 0 || crsB < crsAB + eps1) {
				return null;
			}
		}

		//交点の座標を求める
		double t = crsA / crsAB;
		return prevB + (curB - prevB) * t;
	}
	public System.Xml.Linq.XElement ToXml() {
		// Element and attribute names come from ResourceStrings lookups, which FromXml uses too,
		// so both must match.
		var xpRoot = new System.Xml.Linq.XElement(ResourceStrings.LookupString(-337311258));

		foreach (Vector2D pt in GetPoints()) {
			var xp = new System.Xml.Linq.XElement(ResourceStrings.LookupString(-337355426));

			xp.SetAttributeValue(ResourceStrings.LookupString(-337334290), pt.X);
			xp.SetAttributeValue(ResourceStrings.LookupString(-337312127), pt.Y);

			xpRoot.Add(xp);
		}

		return xpRoot;
	}
	public static Polygon2 FromXmlString(string xmlString) {
		// XElement.Parse throws on malformed XML.
		var xp = System.Xml.Linq.XElement.Parse(xmlString);

		return FromXml(xp);
	}


	public static Polygon2 FromXml(System.Xml.Linq.XElement xp) {
		var shp = new Polygon2();
		foreach (var x in xp.Elements(ResourceStrings.LookupString(-337355426))) {
			// X, a separator string and Y are joined and handed to Vector2D.Parse; a missing
			// attribute makes Attribute return null, and .Value then throws.
			Vector2D pt = Vector2D.Parse(x.Attribute(ResourceStrings.LookupString(-337334290)).Value + ResourceStrings.LookupString(-337367599) + x.Attribute(ResourceStrings.LookupString(-337312127)).Value);
			// AddPoint also grows the bounding box, so the parsed polygon's index matches its
			// points.
			shp.AddPoint(pt);
		}
		return shp;
	}
}
/// <summary>
/// Holds a project id and the file records list; the list is stored and returned as is, not copied.
/// </summary>
internal sealed class ProjectInfo2 : RequestBase < ValidationContext2 > {
	private long _projectId;
	private List < FileRecord2 > _files;

	public long ProjectID {
		get => _projectId;
		set => _projectId = value;
	}

	public List < FileRecord2 > Files {
		get => _files;
		set => _files = value;
	}
}
