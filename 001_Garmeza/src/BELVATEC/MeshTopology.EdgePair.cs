internal static partial class MeshTopology
{
	internal partial struct EdgePair
	{
		/// <summary>
		/// Takes two half-edges from the store and links them into one edge: each is the other's mate,
		/// each is alone in its origin ring, and each one's face ring runs to the other.
		/// </summary>
		public static EdgePair Create(EntityStoreBase store)
		{
			HalfEdge first = store.Load<HalfEdge>();
			HalfEdge second = store.Load<HalfEdge>();
			first.Pair.First = first;
			first.Pair.Second = second;
			first.Mate = second;
			first.NextOrigin = first;
			first.NextFace = second;
			second.Pair.First = first;
			second.Pair.Second = second;
			second.Mate = first;
			second.NextOrigin = second;
			second.NextFace = first;
			EdgePair pair = new EdgePair();
			pair.First = first;
			pair.Second = second;
			return pair;
		}
	}
}
