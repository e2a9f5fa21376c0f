/*
 * Turns lists of 2D or 3D contours into a flat array of vertex indices via Tess. BuildConstraints
 * shifts every point by an origin and numbers the points in input order. It then adds each list as
 * a contour. After Tessellate runs, CollectIndices maps each element entry to its vertex's Value.
 * The BuildIndices overload with an out list also numbers vertices that have no Value, starting
 * after the input points, and returns their positions.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class VertexIndexer
{
	/// <summary>
	/// Returns the first candidate, or null for an empty array; the BuildIndices overload without
	/// an out list passes it to Tessellate.
	/// </summary>
	private static object FirstCandidate(Vector3 position, object[] candidates, float[] weights)
	{
		if (candidates.Length > 0)
		{
			return candidates[0];
		}

		return null;
	}

	/// <summary>
	/// Returns null for every call; its overload numbers vertices still lacking a Value in the loop
	/// below.
	/// </summary>
	private static object NoCandidate(Vector3 position, object[] candidates, float[] weights)
	{
		return null;
	}

	public static int[] ComputeIndices(List<List<Vector2D>> incoming, ComparisonOp desiredLength)
	{
		// Lifts each 2D point to Z = 0 and uses interval 3.
		return ComputeIndices(incoming.Select(list => list.Select(point => new Vector3D(point.X, point.Y, 0)).ToList()).ToList(), desiredLength, default(MeshSettings));
	}

	public static int[] ComputeIndices(List<List<Vector3D>> incoming, ComparisonOp desiredLength, MeshSettings settings)
	{
		return BuildIndices(incoming, 3, desiredLength, settings);
	}

	public static int[] BuildIndices(List<List<Vector2D>> incoming, int interval, out List<Vector2D> outgoing, ComparisonOp direction)
	{
		int[] results = BuildIndices(incoming.Select(list => list.Select(point => new Vector3D(point.X, point.Y, 0)).ToList()).ToList(), interval, out List<Vector3D> outgoingPoints, direction);
		outgoing = outgoingPoints.Select(point => new Vector2D(point.X, point.Y)).ToList();
		return results;
	}

	public static int[] BuildIndices(List<List<Vector3D>> incoming, int interval, out List<Vector3D> outgoing, ComparisonOp direction)
	{
		int currVertex = 0;

		var con = BuildConstraints(incoming, out Vector3D origin, default(MeshSettings));
		con.Tessellate(direction, default(ElementType), interval, new ExternalInvokeHandler(NoCandidate), default(Vector3));

		// Ends as the total input point count, e.g. contours of 3 and 4 points give 7, so new
		// vertices get 7, 8 and so on.
		incoming.ForEach(list => currVertex += list.Count);

		outgoing = new List<Vector3D>();

		int nextFreePoint = 0;
		for (int i = 0; i < con.GetVertices().Length; ++i)
		{
			// Vertices that already have a Value are input points numbered by BuildConstraints.
			if (con.GetVertices()[i].Value != null)
				continue;

			con.GetVertices()[i].Value = currVertex + nextFreePoint++;

			// Adding origin back undoes the shift from BuildConstraints, so outgoing points are in
			// input coordinates.
			outgoing.Add(new Vector3D(con.GetVertices()[i].Label.X,
								   con.GetVertices()[i].Label.Y,
								   con.GetVertices()[i].Label.Z) + origin);
		}

		return CollectIndices(con);
	}

	public static int[] BuildIndices(List<List<Vector3D>> incoming, int interval, ComparisonOp direction, MeshSettings snapTo)
	{
		var con = BuildConstraints(incoming, snapTo);

		con.Tessellate(direction, default(ElementType), interval, new ExternalInvokeHandler(FirstCandidate), default(Vector3));

		return CollectIndices(con);
	}

	private static Tess BuildConstraints(List<List<Vector3D>> point, out Vector3D origin, MeshSettings snap)
	{
		var con = new Tess();

		int currVertex = 0;

		origin = Vector3D.Zero();

		bool originSet = false;
		foreach (var list in point)
		{
			var constraintPoints = new TaggedValue[list.Count];

			// Origin is the first point of the first non-empty contour; empty contours are still
			// added.
			if (!originSet && constraintPoints.Length != 0)
			{
				originSet = true;
				origin = list[0];
			}

			for (int i = 0; i < constraintPoints.Length; ++i)
			{
				constraintPoints[i].Label.X = (float)(list[i].X - origin.X);
				constraintPoints[i].Label.Y = (float)(list[i].Y - origin.Y);
				constraintPoints[i].Label.Z = (float)(list[i].Z - origin.Z);
				// The counter runs on across contours, so every input point gets a distinct index
				// in input order.
				constraintPoints[i].Value = currVertex++;
			}

			con.AddContour(constraintPoints, snap);
		}

		return con;
	}

	private static Tess BuildConstraints(List<List<Vector3D>> incoming, MeshSettings snapTo)
	{
		var con = BuildConstraints(incoming, out _, snapTo);

		return con;
	}

	private static int[] CollectIndices(Tess con)
	{
		if (con.GetElementCount() == 0)
			return new int[0];

		var results = new int[con.GetElements().Length];
		for (int i = 0; i < con.GetElements().Length; ++i)
		{
			int vertex = con.GetElements()[i];
			// Entries of -1 pass through unchanged; other entries are vertex slots replaced by
			// that vertex's Value.
			results[i] = vertex == -1 ? -1 : (int)con.GetVertices()[vertex].Value;
		}

		return results;
	}
}
