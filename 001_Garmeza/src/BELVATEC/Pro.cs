/*
 * Maintains a planar half-edge mesh and sets three small standalone types beside it. Each edge is
 * a pair of half-edges that are each other's Mate. A half-edge links to the next edge around its
 * origin vertex through NextOrigin and around its face through NextFace, and Prior threads edge
 * pairs into a circular list. Vertices and faces sit in their own doubly linked lists, which
 * AddEdge, SpliceEdges, RemoveEdge and the Reassign methods rewire, while ComputeArea walks a face
 * loop. LongId wraps a long with culture-invariant parsing and ordering, and ItemMetadata and
 * ViewSettings only store values through paired getters and setters.
 */
using System;

internal static partial class MeshTopology
{
	/// <summary>
	/// Exchanges the NextOrigin successors of first and second, which joins two origin rings into
	/// one, or splits one ring in two when both are already on it. The mate of each old successor
	/// gets its NextFace pointed at the other argument so face loops follow the new rings. Both
	/// successors are read before any write because the swap overwrites them.
	/// </summary>
	public static void SpliceEdges(HalfEdge first, HalfEdge second)
	{
		HalfEdge firstNext = first.NextOrigin;
		HalfEdge secondNext = second.NextOrigin;
		firstNext.Mate.NextFace = second;
		secondNext.Mate.NextFace = first;
		first.NextOrigin = secondNext;
		second.NextOrigin = firstNext;
	}

	public static HalfEdge AddEdge(EntityStoreBase allocator, HalfEdge e)
	{
		// The new pair starts detached; its two halves are wired as a lone edge below.
		EdgePair pair = EdgePair.Create(allocator);
		HalfEdge edge = pair.First;
		HalfEdge mate = pair.Second;
		// Normalizes e to the First half of its pair so the insertion below always starts from the
		// same side; only this local copy changes, not the caller's variable.
		HalfEdge.AlignToEdge(ref e);
		// Inserts the new pair into the Prior list between e and the pair that e.Mate.Prior named.
		// One direction of the list runs through each first half's Prior and the other through its
		// mate's Prior, so both are updated.
		HalfEdge prior = e.Mate.Prior;
		mate.Prior = prior;
		prior.Mate.Prior = edge;
		edge.Prior = e;
		e.Mate.Prior = mate;
		edge.Mate = mate;
		// A lone edge is its own origin ring, and its two halves form a two-edge face loop, so
		// every circular walk over it ends. Origin, Face, Index and Data stay null or zero until
		// the caller assigns them.
		edge.NextOrigin = edge;
		edge.NextFace = mate;
		edge.Origin = null;
		edge.Face = null;
		edge.Index = 0;
		edge.Data = null;
		mate.Mate = edge;
		mate.NextOrigin = mate;
		mate.NextFace = edge;
		mate.Origin = null;
		mate.Face = null;
		mate.Index = 0;
		mate.Data = null;
		return edge;
	}

	public static void RemoveEdge(EntityStoreBase allocator, HalfEdge e)
	{
		// Aligning first keeps e.Prior and e.Mate.Prior in the roles AddEdge gave them, so the two
		// list neighbours are joined to each other directly.
		HalfEdge.AlignToEdge(ref e);
		HalfEdge prior = e.Prior;
		HalfEdge matePrior = e.Mate.Prior;
		prior.Mate.Prior = matePrior;
		matePrior.Mate.Prior = prior;
		// The mate is passed before e because it is reached through e. Only the Prior list is
		// updated here; origin rings and face loops that still reach this pair are left as they
		// are.
		allocator.Update(ref e.Mate);
		allocator.Update(ref e);
	}

	public static void ReassignVertex(EntityStoreBase allocator, Vertex vertex, Vertex target)
	{
		// Walks the whole NextOrigin ring of vertex, which must be circular and reachable from
		// vertex.Edge, moving each half-edge on it to target before vertex leaves the vertex list.
		HalfEdge start = vertex.Edge;
		HalfEdge edge = start;
		do
		{
			edge.Origin = target;
			edge = edge.NextOrigin;
		}
		while (edge != start);
		// The unlink needs both neighbours set; if vertex is alone in a circular list, both are
		// vertex itself.
		Vertex prev = vertex.PrevVertex;
		Vertex next = vertex.NextVertex;
		next.PrevVertex = prev;
		prev.NextVertex = next;
		allocator.Update(ref vertex);
	}

	public static void ReassignFace(EntityStoreBase allocator, Face2 face, Face2 target)
	{
		// Same pattern as ReassignVertex, but over the NextFace loop: each half-edge bordering
		// face moves to target, then face leaves the face list and goes to the allocator.
		HalfEdge start = face.FirstEdge;
		HalfEdge edge = start;
		do
		{
			edge.Face = target;
			edge = edge.NextFace;
		}
		while (edge != start);
		Face2 prev = face.PrevFace;
		Face2 next = face.NextFace;
		next.PrevFace = prev;
		prev.NextFace = next;
		allocator.Update(ref face);
	}

	public static float ComputeArea(Face2 face)
	{
		// Sums (origin.X - dest.X) * (origin.Y + dest.Y) around the loop, where dest is the mate's
		// origin, giving twice the signed area with no halving. For the unit square
		// (0,0),(1,0),(1,1),(0,1) only the edge from (1,1) to (0,1) adds anything: (1-0)*(1+1) =
		// 2. The reverse order gives -2.
		float result = 0f;
		HalfEdge first = face.FirstEdge;
		do
		{
			result += (first.Origin.X - first.GetOriginOfMate().X) * (first.Origin.Y + first.GetOriginOfMate().Y);
			first = first.NextFace;
		}
		while (first != face.FirstEdge);
		return result;
	}

	/// <summary>
	/// A face record: PrevFace and NextFace thread it into the face list, and FirstEdge is where
	/// walks of its boundary loop start. Restore blanks every field.
	/// </summary>
	internal sealed class Face2 : IEntity<Face2>
	{
		internal Face2 PrevFace;

		internal Face2 NextFace;

		internal HalfEdge FirstEdge;

		internal Face2 Owner;

		internal int Tag;

		internal bool IsMarked;

		internal bool IsVisited;

		/// <summary>
		/// The do-while counts at least one half-edge; a null FirstEdge throws
		/// NullReferenceException.
		/// </summary>
		internal int CountEdges()
		{
			int count = 0;
			HalfEdge edge = FirstEdge;
			do
			{
				count++;
				edge = edge.NextFace;
			}
			while (edge != FirstEdge);
			return count;
		}

		public void Store(EntityStoreBase store)
		{
		}

		public void Restore(EntityStoreBase store)
		{
			NextFace = null;
			PrevFace = null;
			FirstEdge = null;
			Owner = null;
			Tag = 0;
			IsMarked = false;
			IsVisited = false;
		}
	}

	/// <summary>
	/// One half of an edge: Mate is the opposite half, Origin its start vertex, Face the face its
	/// NextFace loop bounds, and Pair the shared record naming both halves.
	/// </summary>
	internal sealed class HalfEdge : IEntity<HalfEdge>
	{
		internal EdgePair Pair;

		internal HalfEdge Prior;

		internal HalfEdge Mate;

		internal HalfEdge NextOrigin;

		internal HalfEdge NextFace;

		internal Vertex Origin;

		internal Face2 Face;

		internal Tess.ElementData Data;

		internal int Index;

		/// <summary>
		/// These accessors are shorthand for two- and three-step hops. Each setter writes a field
		/// of another half-edge, not this one; for example, SetNextOriginMate changes
		/// NextOrigin.Mate.
		/// </summary>
		internal Face2 GetFaceOfMate()
		{
			return Mate.Face;
		}

		internal void SetFaceOfMate(Face2 face)
		{
			Mate.Face = face;
		}

		internal Vertex GetOriginOfMate()
		{
			return Mate.Origin;
		}

		internal void SetOriginOfMate(Vertex vertex)
		{
			Mate.Origin = vertex;
		}

		internal HalfEdge GetMateNextFace()
		{
			return Mate.NextFace;
		}

		internal void SetMateNextFace(HalfEdge edge)
		{
			Mate.NextFace = edge;
		}

		internal HalfEdge GetNextOriginMate()
		{
			return NextOrigin.Mate;
		}

		internal void SetNextOriginMate(HalfEdge edge)
		{
			NextOrigin.Mate = edge;
		}

		internal HalfEdge GetNextFaceMate()
		{
			return NextFace.Mate;
		}

		internal void SetNextFaceMate(HalfEdge edge)
		{
			NextFace.Mate = edge;
		}

		internal HalfEdge GetMateNextOrigin()
		{
			return Mate.NextOrigin;
		}

		internal void SetMateNextOrigin(HalfEdge edge)
		{
			Mate.NextOrigin = edge;
		}

		internal HalfEdge GetMateNextOriginMate()
		{
			return GetMateNextOrigin().Mate;
		}

		internal void SetMateNextOriginMate(HalfEdge edge)
		{
			GetMateNextOrigin().Mate = edge;
		}

		internal HalfEdge GetMateNextFaceMate()
		{
			return GetMateNextFace().Mate;
		}

		internal void SetMateNextFaceMate(HalfEdge edge)
		{
			GetMateNextFace().Mate = edge;
		}

		/// <summary>
		/// Through the ref parameter, a Second half is swapped for its mate, which AddEdge makes
		/// the First half; a First half is left as is.
		/// </summary>
		internal static void AlignToEdge(ref HalfEdge edge)
		{
			if (edge == edge.Pair.Second)
			{
				edge = edge.Mate;
			}
		}

		public void Store(EntityStoreBase store)
		{
		}

		public void Restore(EntityStoreBase store)
		{
			// ClearPair is called on the field itself; EdgePair is a struct, so this clears the
			// stored record in place rather than a copy.
			Pair.ClearPair(store);
			NextFace = null;
			NextOrigin = null;
			Mate = null;
			Prior = null;
			Origin = null;
			Face = null;
			Data = null;
			Index = 0;
		}
	}

	internal partial struct EdgePair
	{
		/// <summary>
		/// First and Second are the two halves created together; AlignToEdge treats First as the
		/// canonical side.
		/// </summary>
		internal HalfEdge First;

		internal HalfEdge Second;

		public void ClearPair(EntityStoreBase store)
		{
			Second = null;
			First = null;
		}
	}

	/// <summary>
	/// A vertex record: PrevVertex and NextVertex thread it into the vertex list, Edge is the entry
	/// point into its NextOrigin ring, and ComputeArea reads X and Y.
	/// </summary>
	internal sealed class Vertex : IEntity<Vertex>
	{
		internal Vertex PrevVertex;

		internal Vertex NextVertex;

		internal HalfEdge Edge;

		internal Vector3 Attributes;

		internal float X;

		internal float Y;

		internal PackedFlags Extent;

		internal int Id;

		internal object Payload;

		public void Store(EntityStoreBase store)
		{
		}

		public void Restore(EntityStoreBase store)
		{
			NextVertex = null;
			PrevVertex = null;
			Edge = null;
			Attributes = Vector3.Zero;
			X = 0f;
			Y = 0f;
			Extent = default(PackedFlags);
			Id = 0;
			Payload = null;
		}
	}
}
/// <summary>
/// Wraps a long with implicit conversions both ways. Equality and ordering follow the underlying
/// number, and parsing and formatting use the invariant culture whatever the current culture is.
/// </summary>
public struct LongId : IEquatable<LongId>, IComparable<LongId>, IComparable
{
	private long number;

	public LongId(long value)
	{
		number = value;
	}

	public static implicit operator LongId(long value)
	{
		return new LongId(value);
	}

	public static implicit operator long(LongId value)
	{
		return value.number;
	}

	public override string ToString()
	{
		return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public long GetValue()
	{
		return number;
	}

	/// <summary>
	/// Only a boxed LongId can match; a boxed long with the same number returns false.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is LongId other)
		{
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return number.GetHashCode();
	}

	public static bool TryParse(string value, out LongId result)
	{
		long parsed;
		bool success = long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsed);
		// On failure result is the default, which holds 0.
		result = (success ? new LongId(parsed) : default(LongId));
		return success;
	}

	public static LongId Parse(string value)
	{
		long parsed;
		if (long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parsed))
		{
			return new LongId(parsed);
		}
		// The message joins the type name, two looked-up resource strings and the rejected text.
		throw new ArgumentException(string.Concat(typeof(LongId).Name, ResourceStrings.LookupString(-337307547), value, ResourceStrings.LookupString(-337353593)));
	}

	public static LongId? ParseOrNull(string value)
	{
		// Blank input and one looked-up sentinel string give null; anything else goes through
		// Parse and can still throw.
		if (string.IsNullOrWhiteSpace(value) || value == ResourceStrings.LookupString(-337334869))
		{
			return null;
		}
		return Parse(value);
	}

	public bool Equals(LongId other)
	{
		return number == other.number;
	}

	public int CompareTo(LongId other)
	{
		return ((long)this).CompareTo((long)other);
	}

	public int CompareTo(object obj)
	{
		// Every LongId compares greater than null.
		if (obj == null)
		{
			return 1;
		}
		// The as-cast succeeds only for a boxed LongId, so a boxed long throws here even with the
		// same value.
		LongId? other = obj as LongId?;
		if (other.HasValue)
		{
			return ((long)this).CompareTo((long)other.Value);
		}
		throw new ArgumentException(ResourceStrings.LookupString(-337307457) + obj.ToString());
	}
}
/// <summary>
/// Holds descriptive and range data for one item. Each accessor stores or returns its field as
/// given, with no check that minimum stays below maximum or that the default lies within range.
/// </summary>
public sealed class ItemMetadata
{
	private Dataset model;

	private PlanType config;

	private string title;

	private string label;

	private string category;

	private string description;

	private string unit;

	private string format;

	private bool enabled;

	private Vector3D? minValue;

	private Vector3D? maxValue;

	private Vector3D? defaultValue;

	private double? minimum;

	private double? maximum;

	public Dataset Model
	{
		get
		{
			return model;
		}
		set
		{
			model = value;
		}
	}

	public PlanType GetConfig()
	{
		return config;
	}

	public void SetConfig(PlanType value)
	{
		config = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetCategory()
	{
		return category;
	}

	public void SetCategory(string value)
	{
		category = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetUnit()
	{
		return unit;
	}

	public void SetUnit(string value)
	{
		unit = value;
	}

	public string GetFormat()
	{
		return format;
	}

	public void SetFormat(string value)
	{
		format = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public Vector3D? GetMinValue()
	{
		return minValue;
	}

	public void SetMinValue(Vector3D? value)
	{
		minValue = value;
	}

	public Vector3D? GetMaxValue()
	{
		return maxValue;
	}

	public void SetMaxValue(Vector3D? value)
	{
		maxValue = value;
	}

	public Vector3D? GetDefaultValue()
	{
		return defaultValue;
	}

	public void SetDefaultValue(Vector3D? value)
	{
		defaultValue = value;
	}

	public double? GetMinimum()
	{
		return minimum;
	}

	public void SetMinimum(double? value)
	{
		minimum = value;
	}

	public double? GetMaximum()
	{
		return maximum;
	}

	public void SetMaximum(double? value)
	{
		maximum = value;
	}
}
/// <summary>
/// Stores view options exactly as set, with no range checks; a new instance starts at zero and
/// false throughout.
/// </summary>
public sealed class ViewSettings
{
	private int columns;

	private int rows;

	private int offset;

	private int scale;

	private bool showGrid;

	private bool showLabels;

	private bool showLegend;

	private bool snap;

	private bool animate;

	public int GetColumns()
	{
		return columns;
	}

	public void SetColumns(int value)
	{
		columns = value;
	}

	public int GetRows()
	{
		return rows;
	}

	public void SetRows(int value)
	{
		rows = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public int GetScale()
	{
		return scale;
	}

	public void SetScale(int value)
	{
		scale = value;
	}

	public bool GetShowGrid()
	{
		return showGrid;
	}

	public void SetShowGrid(bool value)
	{
		showGrid = value;
	}

	public bool GetShowLabels()
	{
		return showLabels;
	}

	public void SetShowLabels(bool value)
	{
		showLabels = value;
	}

	public bool GetShowLegend()
	{
		return showLegend;
	}

	public void SetShowLegend(bool value)
	{
		showLegend = value;
	}

	public bool GetSnap()
	{
		return snap;
	}

	public void SetSnap(bool value)
	{
		snap = value;
	}

	public bool GetAnimate()
	{
		return animate;
	}

	public void SetAnimate(bool value)
	{
		animate = value;
	}
}
