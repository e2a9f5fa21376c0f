/*
 * Maintains a half-edge mesh kept in three linked lists: vertices reached from Leaves, faces from
 * Header, and edges from Sentinel through Prior. Each half-edge has a Mate and sits in a ring
 * around its origin (NextOrigin) and a ring around its face (NextFace). The edit methods splice
 * these rings, then repair vertex and face pointers. They use ReassignVertex/ReassignFace when two
 * elements merge or one disappears, and AssignVertex/AssignFace when a new one is needed.
 * FixViolations uses DeleteEdge to merge neighbouring visited faces.
 */
using System.Diagnostics;

internal sealed class RedBlackTree : IEntity<RedBlackTree>
{
    /// <summary>
    /// List heads: walks in FixViolations and CheckInvariants end when they come back to a head.
    /// </summary>
    internal MeshTopology.Vertex Leaves;
    internal MeshTopology.Face2 Header;
    internal MeshTopology.HalfEdge Sentinel;
    internal MeshTopology.HalfEdge SpareSentinel;

    public void Restore(EntityStoreBase store)
    {
        // Each successor is saved before Update, which takes the local by ref and may change it.
        // Each walk stops at the first element that has no next link.
        var face = Header;
        var nextFace = Header;
        while (face.NextFace != null)
        {
            nextFace = face.NextFace;
            store.Update(ref face);
            face = nextFace;
        }

        var vertex = Leaves;
        var nextVertex = Leaves;
        for (; vertex.NextVertex != null; vertex = nextVertex)
        {
            nextVertex = vertex.NextVertex;
            store.Update(ref vertex);
        }

        var edge = Sentinel;
        var priorEdge = Sentinel;
        for (; edge.Prior != null; edge = priorEdge)
        {
            priorEdge = edge.Prior;
            store.Update(ref edge.Mate);
            store.Update(ref edge);
        }

        Leaves = null;
        Header = null;
        Sentinel = SpareSentinel = null;
    }

    public MeshTopology.HalfEdge CreateEdge(EntityStoreBase store)
    {
        // Adds an edge pair next to Sentinel. AssignVertex and AssignFace, given the list heads,
        // supply both origins and the face.
        var edge = MeshTopology.AddEdge(store, Sentinel);
        MeshTopology.AssignVertex(store, edge, Leaves);
        MeshTopology.AssignVertex(store, edge.Mate, Leaves);
        MeshTopology.AssignFace(store, edge, Header);
        return edge;
    }

    public void Splice(EntityStoreBase store, MeshTopology.HalfEdge target, MeshTopology.HalfEdge other)
    {
        if (target == other)
        {
            return;
        }

        var verticesMerged = false;
        // With different origins, other's vertex is merged into target's before the splice. With
        // the same origin, other gets its own vertex after the splice and target's vertex is
        // re-anchored on target. Faces follow the same pattern.
        if (other.Origin != target.Origin)
        {
            verticesMerged = true;
            MeshTopology.ReassignVertex(store, other.Origin, target.Origin);
        }

        var facesMerged = false;
        if (other.Face != target.Face)
        {
            facesMerged = true;
            MeshTopology.ReassignFace(store, other.Face, target.Face);
        }

        MeshTopology.SpliceEdges(other, target);
        if (!verticesMerged)
        {
            MeshTopology.AssignVertex(store, other, target.Origin);
            target.Origin.Edge = target;
        }

        if (!facesMerged)
        {
            MeshTopology.AssignFace(store, other, target.Face);
            target.Face.FirstEdge = target;
        }
    }

    public void DeleteEdge(EntityStoreBase store, MeshTopology.HalfEdge edge)
    {
        var mate = edge.Mate;
        var facesMerged = false;
        // When the two sides of the edge lie on different faces, deleting it joins them, so
        // edge.Face is folded into the mate's face first.
        if (edge.Face != edge.GetFaceOfMate())
        {
            facesMerged = true;
            MeshTopology.ReassignFace(store, edge.Face, edge.GetFaceOfMate());
        }

        // An edge that is alone at its origin takes that vertex with it. Otherwise the mate's face
        // and the origin are re-anchored on neighbouring edges before the splice, so neither
        // points at the edge being removed.
        if (edge.NextOrigin == edge)
        {
            MeshTopology.ReassignVertex(store, edge.Origin, null);
        }
        else
        {
            edge.GetFaceOfMate().FirstEdge = edge.GetMateNextFace();
            edge.Origin.Edge = edge.NextOrigin;
            MeshTopology.SpliceEdges(edge, edge.GetMateNextFace());
            // When both sides shared one face, the edge's side gets a face of its own after the
            // splice.
            if (!facesMerged)
            {
                MeshTopology.AssignFace(store, edge, edge.Face);
            }
        }

        // The mate side is handled the same way, except that a mate alone at its origin also drops
        // its face.
        if (mate.NextOrigin == mate)
        {
            MeshTopology.ReassignVertex(store, mate.Origin, null);
            MeshTopology.ReassignFace(store, mate.Face, null);
        }
        else
        {
            edge.Face.FirstEdge = mate.GetMateNextFace();
            mate.Origin.Edge = mate.NextOrigin;
            MeshTopology.SpliceEdges(mate, mate.GetMateNextFace());
        }

        MeshTopology.RemoveEdge(store, edge);
    }

    public MeshTopology.HalfEdge SplitEdge(EntityStoreBase store, MeshTopology.HalfEdge edge)
    {
        // Adds a half-edge that starts at edge's destination and is spliced after edge in its face
        // ring. The mate end gets a vertex via AssignVertex, and both halves stay on edge's face.
        var created = MeshTopology.AddEdge(store, edge);
        var mate = created.Mate;
        MeshTopology.SpliceEdges(created, edge.NextFace);
        created.Origin = edge.GetOriginOfMate();
        MeshTopology.AssignVertex(store, mate, created.Origin);
        created.Face = mate.Face = edge.Face;
        return created;
    }

    public MeshTopology.HalfEdge ConnectEdge(EntityStoreBase store, MeshTopology.HalfEdge edge)
    {
        // Uses SplitEdge, then re-splices so the new vertex sits inside edge. Afterwards edge ends
        // at created's origin, and created runs on to edge's former destination.
        var created = SplitEdge(store, edge).Mate;
        MeshTopology.SpliceEdges(edge.Mate, edge.Mate.GetMateNextFace());
        MeshTopology.SpliceEdges(edge.Mate, created);
        edge.SetOriginOfMate(created.Origin);
        created.GetOriginOfMate().Edge = created.Mate;
        created.SetFaceOfMate(edge.GetFaceOfMate());
        // Both pieces keep the original edge's Index values.
        created.Index = edge.Index;
        created.Mate.Index = edge.Mate.Index;
        return created;
    }

    public MeshTopology.HalfEdge JoinEdge(EntityStoreBase store, MeshTopology.HalfEdge from, MeshTopology.HalfEdge to)
    {
        var created = MeshTopology.AddEdge(store, from);
        var mate = created.Mate;
        var facesMerged = false;
        // Creates an edge from the destination of from to the origin of to. If their faces differ,
        // they merge into from.Face; if not, the new edge cuts that face, and created's side gets
        // a new face.
        if (to.Face != from.Face)
        {
            facesMerged = true;
            MeshTopology.ReassignFace(store, to.Face, from.Face);
        }

        MeshTopology.SpliceEdges(created, from.NextFace);
        MeshTopology.SpliceEdges(mate, to);
        created.Origin = from.GetOriginOfMate();
        mate.Origin = to.Origin;
        created.Face = mate.Face = from.Face;
        from.Face.FirstEdge = mate;
        if (!facesMerged)
        {
            MeshTopology.AssignFace(store, created, from.Face);
        }

        return created;
    }

    public void RemoveFace(EntityStoreBase store, MeshTopology.Face2 face)
    {
        var first = face.FirstEdge;
        // The walk starts after FirstEdge, so FirstEdge is handled last and ends the loop. next is
        // read before current can be deleted.
        var next = first.NextFace;
        MeshTopology.HalfEdge current;
        do
        {
            current = next;
            next = current.NextFace;
            current.Face = null;
            // Once neither side of an edge has a face, it is detached at both ends, dropping any
            // vertex it was the only edge of, and then deleted.
            if (current.GetFaceOfMate() == null)
            {
                if (current.NextOrigin == current)
                {
                    MeshTopology.ReassignVertex(store, current.Origin, null);
                }
                else
                {
                    current.Origin.Edge = current.NextOrigin;
                    MeshTopology.SpliceEdges(current, current.GetMateNextFace());
                }

                var mate = current.Mate;
                if (mate.NextOrigin == mate)
                {
                    MeshTopology.ReassignVertex(store, mate.Origin, null);
                }
                else
                {
                    mate.Origin.Edge = mate.NextOrigin;
                    MeshTopology.SpliceEdges(mate, mate.GetMateNextFace());
                }

                MeshTopology.RemoveEdge(store, current);
            }
        }
        while (current != first);

        var previousFace = face.PrevFace;
        var nextFace = face.NextFace;
        nextFace.PrevFace = previousFace;
        previousFace.NextFace = nextFace;
        store.Update(ref face);
    }

    public void FixViolations(EntityStoreBase store, int maxEdges)
    {
        // Only visited faces, and visited neighbours across an edge, are considered for merging.
        for (var face = Header.NextFace; face != Header; face = face.NextFace)
        {
            if (!face.IsVisited)
            {
                continue;
            }

            var edge = face.FirstEdge;
            var start = edge.Origin;
            while (true)
            {
                var next = edge.NextFace;
                var mate = edge.Mate;
                if (mate != null && mate.Face != null && mate.Face.IsVisited)
                {
                    var edgeCount = face.CountEdges();
                    var mateEdgeCount = mate.Face.CountEdges();
                    // Merging drops both copies of the shared edge, so two triangles give 3 + 3 -
                    // 2 = 4 edges, which is allowed when maxEdges is 4 or more. Both
                    // IsCounterClockwise tests check the corners at the ends of the shared edge.
                    if (edgeCount + mateEdgeCount - 2 <= maxEdges
                        && GeometryHelper.IsCounterClockwise(edge.GetNextOriginMate().Origin, edge.Origin, mate.NextFace.NextFace.Origin)
                        && GeometryHelper.IsCounterClockwise(mate.GetNextOriginMate().Origin, mate.Origin, edge.NextFace.NextFace.Origin))
                    {
                        // next is taken from mate before DeleteEdge removes it, and edge is nulled
                        // so the end test is skipped for this step.
                        next = mate.NextFace;
                        DeleteEdge(store, mate);
                        edge = null;
                    }
                }

                if (edge != null && edge.NextFace.Origin == start)
                {
                    break;
                }

                edge = next;
            }
        }
    }

    /// <summary>
    /// Calls are left out of builds without DEBUG defined. The walks assert nothing; they return
    /// only if each face ring, each vertex ring and the edge list close back on their start.
    /// </summary>
    [Conditional("DEBUG")]
    public void CheckInvariants()
    {
        var face = Header;
        MeshTopology.Face2 nextFace;
        MeshTopology.HalfEdge edge;
        for (; (nextFace = face.NextFace) != Header; face = nextFace)
        {
            edge = nextFace.FirstEdge;
            do
            {
                edge = edge.NextFace;
            }
            while (edge != nextFace.FirstEdge);
        }

        var vertex = Leaves;
        MeshTopology.Vertex nextVertex;
        for (; (nextVertex = vertex.NextVertex) != Leaves; vertex = nextVertex)
        {
            edge = nextVertex.Edge;
            do
            {
                edge = edge.NextOrigin;
            }
            while (edge != nextVertex.Edge);
        }

        var sentinel = Sentinel;
        for (; (edge = sentinel.Prior) != Sentinel; sentinel = edge)
        {
        }
    }
}
