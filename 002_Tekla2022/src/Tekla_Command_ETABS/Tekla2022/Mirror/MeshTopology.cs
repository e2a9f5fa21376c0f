// ReSharper disable All


internal static partial class MeshTopology
{

    public static void SpliceEdges(MeshTopology.HalfEdge v1, MeshTopology.HalfEdge v2)
    {
        MeshTopology.HalfEdge next1 = v1.nextRing;
        MeshTopology.HalfEdge next2 = v2.nextRing;
        next1.twin.prevRing = v2;
        next2.twin.prevRing = v1;
        v1.nextRing = next2;
        v2.nextRing = next1;
    }

    public static MeshTopology.HalfEdge ConnectVertices(EntityServiceBase pool, MeshTopology.HalfEdge v)
    {
        MeshTopology.EdgeCursor edgeCursor = MeshTopology.EdgeCursor.Create(pool);
        MeshTopology.HalfEdge edge = edgeCursor.current;
        MeshTopology.HalfEdge opposite = edgeCursor.previous;
        MeshTopology.HalfEdge.AdvanceToHead(ref v);
        MeshTopology.HalfEdge other = v.twin.pairEdge;
        opposite.pairEdge = other;
        other.twin.pairEdge = edge;
        edge.pairEdge = v;
        v.twin.pairEdge = opposite;
        edge.twin = opposite;
        edge.nextRing = edge;
        edge.prevRing = opposite;
        edge.vertex = null;
        edge.loop = null;
        edge.index = 0;
        edge.data = null;
        opposite.twin = edge;
        opposite.nextRing = opposite;
        opposite.prevRing = edge;
        opposite.vertex = null;
        opposite.loop = null;
        opposite.index = 0;
        opposite.data = null;
        return edge;
    }

    public static void RemoveEdge(EntityServiceBase pool, MeshTopology.HalfEdge edge)
    {
        MeshTopology.HalfEdge.AdvanceToHead(ref edge);
        MeshTopology.HalfEdge pair = edge.pairEdge;
        MeshTopology.HalfEdge twinPair = edge.twin.pairEdge;
        pair.twin.pairEdge = twinPair;
        twinPair.twin.pairEdge = pair;
        pool.RefreshEntity<MeshTopology.HalfEdge>(ref edge.twin);
        pool.RefreshEntity<MeshTopology.HalfEdge>(ref edge);
    }

    public static void ReassignVertex(EntityServiceBase pool, MeshTopology.Vertex from, MeshTopology.Vertex to)
    {
        MeshTopology.HalfEdge start = from.firstEdge;
        MeshTopology.HalfEdge edge = start;
        do
        {
            edge.vertex = to;
            edge = edge.nextRing;
        }
        while (edge != start);

        MeshTopology.Vertex previous = from.previousVertex;
        MeshTopology.Vertex next = from.nextVertex;
        next.previousVertex = previous;
        previous.nextVertex = next;
        pool.RefreshEntity<MeshTopology.Vertex>(ref from);
    }

    public static void ReassignLoop(EntityServiceBase pool, MeshTopology.Loop from, MeshTopology.Loop to)
    {
        MeshTopology.HalfEdge start = from.firstEdge;
        MeshTopology.HalfEdge edge = start;
        do
        {
            edge.loop = to;
            edge = edge.prevRing;
        }
        while (edge != start);

        MeshTopology.Loop previous = from.previousLoop;
        MeshTopology.Loop next = from.nextLoop;
        next.previousLoop = previous;
        previous.nextLoop = next;
        pool.RefreshEntity<MeshTopology.Loop>(ref from);
    }

    public static float ComputeFaceArea(MeshTopology.Loop loop)
    {
        float area = 0f;
        MeshTopology.HalfEdge edge = loop.firstEdge;
        do
        {
            area += (edge.vertex.x - edge.GetVertex().x) * (edge.vertex.y + edge.GetVertex().y);
            edge = edge.prevRing;
        }
        while (edge != loop.firstEdge);
        return area;
    }

    internal partial struct EdgeCursor
    {
        internal MeshTopology.HalfEdge current;
        internal MeshTopology.HalfEdge previous;

        public void Advance(EntityServiceBase pool)
        {
            this.previous = null;
            this.current = null;
        }
    }

    //----
    // Circular lists of faces,holes and vertices etc

    internal sealed class HalfEdge : IEntityLifecycle<MeshTopology.HalfEdge>
    {
        internal MeshTopology.EdgeCursor cursor;
        internal MeshTopology.HalfEdge pairEdge;
        internal MeshTopology.HalfEdge twin;
        internal MeshTopology.HalfEdge nextRing;
        internal MeshTopology.HalfEdge prevRing;
        internal MeshTopology.Vertex vertex;
        internal MeshTopology.Loop loop;
        internal LayoutTree.bid data;
        internal int index;

        internal MeshTopology.HalfEdge GetPairEdge()
        {
            MeshTopology.HalfEdge self = this;
            return self.twin.nextRing;
        }

        internal void SetPairEdge(MeshTopology.HalfEdge value)
        {
            this.twin.nextRing = value;
        }

        internal MeshTopology.HalfEdge GetNextRing()
        {
            return this.GetPairEdge().twin;
        }

        internal void SetNextRing(MeshTopology.HalfEdge value)
        {
            this.GetPairEdge().twin = value;
        }

        internal MeshTopology.HalfEdge GetPreviousRing()
        {
            return this.GetPrevRing().twin;
        }

        internal void SetPreviousRing(MeshTopology.HalfEdge value)
        {
            this.GetPrevRing().twin = value;
        }


        internal MeshTopology.HalfEdge GetPrevRing()
        {
            MeshTopology.HalfEdge self = this;
            return self.twin.prevRing;
        }

        internal void SetPrevRing(MeshTopology.HalfEdge value)
        {
            this.twin.prevRing = value;
        }

        internal MeshTopology.HalfEdge GetNextRingEdge()
        {
            MeshTopology.HalfEdge self = this;
            return self.nextRing.twin;
        }

        internal void SetNextRingEdge(MeshTopology.HalfEdge value)
        {
            this.nextRing.twin = value;
        }

        internal MeshTopology.HalfEdge GetPrevRingEdge()
        {
            MeshTopology.HalfEdge self = this;
            return self.prevRing.twin;
        }

        internal void SetPrevRingEdge(MeshTopology.HalfEdge value)
        {
            this.prevRing.twin = value;
        }

        internal MeshTopology.Loop GetLoop()
        {
            MeshTopology.HalfEdge self = this;
            return self.twin.loop;
        }

        internal void SetLoop(MeshTopology.Loop value)
        {
            this.twin.loop = value;
        }

        internal MeshTopology.Vertex GetVertex()
        {
            MeshTopology.HalfEdge self = this;
            return self.twin.vertex;
        }

        internal void SetVertex(MeshTopology.Vertex value)
        {
            this.twin.vertex = value;
        }

        internal static void AdvanceToHead(ref MeshTopology.HalfEdge fromFace)
        {
            var pointer = fromFace;
            if (pointer == fromFace.cursor.previous)
                fromFace = fromFace.twin;
        }

        public void Load(EntityServiceBase pool)
        {
        }

        public void Save(EntityServiceBase pool)
        {
            this.cursor.Advance(pool);
            this.prevRing = null;
            this.nextRing = null;
            this.twin = null;
            this.pairEdge = null;
            this.vertex = null;
            this.loop = null;
            this.data = null;
            this.index = 0;
        }
    }

    internal sealed class Loop : IEntityLifecycle<MeshTopology.Loop>
    {
        internal MeshTopology.Loop previousLoop;
        internal MeshTopology.Loop nextLoop;
        internal MeshTopology.HalfEdge firstEdge;
        internal MeshTopology.Loop parentLoop;
        internal int edgeCount;
        internal bool isHole;
        internal bool isVisited;

        internal int CountEdges()
        {
            int num = 0;
            MeshTopology.HalfEdge edge = this.firstEdge;
            do
            {
                ++num;
                edge = edge.prevRing;
            }
            while (edge != this.firstEdge);
            return num;
        }

        public void Load(EntityServiceBase pool)
        {
        }

        public void Save(EntityServiceBase pool)
        {
            this.nextLoop = null;
            this.previousLoop = null;
            this.firstEdge = null;
            this.parentLoop = null;
            this.edgeCount = 0;
            this.isHole = false;
            this.isVisited = false;
        }
    }

    internal sealed class Vertex : IEntityLifecycle<MeshTopology.Vertex>
    {
        internal MeshTopology.Vertex previousVertex;
        internal MeshTopology.Vertex nextVertex;
        internal MeshTopology.HalfEdge firstEdge;
        internal Vec3 location;
        internal float x;
        internal float y;
        internal HashValue extra;
        internal int flags;
        internal object userData;

        public void Load(EntityServiceBase pool)
        {
        }

        public void Save(EntityServiceBase pool)
        {
            this.nextVertex = null;
            this.previousVertex = null;
            this.firstEdge = null;
            this.location = Vec3.Zero;
            this.x = 0.0f;
            this.y = 0.0f;
            this.extra = new HashValue();
            this.flags = 0;
            this.userData = null;
        }
    }
}
