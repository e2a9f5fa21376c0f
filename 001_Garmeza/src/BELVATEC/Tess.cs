/// <summary>
/// The polygon tessellator that works on the half-edge mesh of MeshTopology (HalfEdge, Face2, Vertex).
/// </summary>
internal sealed partial class Tess
{
	/// <summary>
	/// What the sweep of the tessellator keeps on a half-edge while it is active (HalfEdge.Data).
	/// </summary>
	internal sealed class ElementData
	{
	}
}
