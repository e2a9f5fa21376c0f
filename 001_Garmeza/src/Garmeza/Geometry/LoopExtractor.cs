/// <summary>
/// Clips each path against the base class's clip box and returns the closed loops found. For each
/// path, CollectCrossings fills the shared LoopNodes list, and ReadLoop turns each node's circular
/// Next chain into points. The node lists are cleared before the next path.
/// </summary>
internal sealed class LoopExtractor : LoopAlgorithmBase
{
    public GroupList ExtractLoops(GroupList paths)
    {
        GroupList loops = new GroupList(0);
        if (ClipBox.IsEmpty())
        {
            return loops;
        }

        foreach (ItemList path in paths)
        {
            // Paths with fewer than two points form no segment and are skipped, as are paths whose
            // bounds miss the clip box.
            if (path.Count < 2)
            {
                continue;
            }

            PathBounds = BoundsCalculator.GetBounds(path);
            if (!ClipBox.Intersects(PathBounds))
            {
                continue;
            }

            CollectCrossings(path);
            foreach (GraphNode node in LoopNodes)
            {
                ItemList loop = ReadLoop(node);
                if (loop.Count > 0)
                {
                    loops.Add(loop);
                }
            }

            // The side lists are cleared too, so no node carries over to the next path.
            LoopNodes.Clear();
            for (int side = 0; side < 8; side++)
            {
                SideNodes[side].Clear();
            }
        }

        return loops;
    }

    private ItemList ReadLoop(GraphNode? start)
    {
        ItemList loop = new ItemList(0);
        if (start == null || ReferenceEquals(start, start.Next))
        {
            return loop;
        }

        // Reading begins after start and stops on returning to it, so each ring node is added
        // once, with start last. A self-linked node gives an empty loop, which the caller drops.
        start = start.Next;
        loop.Add(start.Point);
        for (GraphNode node = start.Next; !ReferenceEquals(node, start); node = node.Next)
        {
            loop.Add(node.Point);
        }

        return loop;
    }

    private void CollectCrossings(ItemList path)
    {
        LoopNodes.Clear();
        if (path.Count < 2 || ClipBox.IsEmpty())
        {
            return;
        }

        SegmentState previousState = SegmentState.Inside;
        int index = 1;
        int lastIndex = path.Count - 1;
        // If the first point's state is unknown, the first known state decides whether the start
        // counts as inside; with none known, every point becomes a plain node.
        if (!TryGetState(ClipBox, path[0], out SegmentState state))
        {
            for (; index <= lastIndex && !TryGetState(ClipBox, path[index], out previousState); index++)
            {
            }

            if (index > lastIndex)
            {
                foreach (LongPoint point in path)
                {
                    AddNode(point, false);
                }

                return;
            }

            if (previousState == SegmentState.Inside)
            {
                state = SegmentState.Inside;
            }

            index = 1;
        }

        if (state == SegmentState.Inside)
        {
            AddNode(path[0], false);
        }

        while (index <= lastIndex)
        {
            previousState = state;
            SkipSameState(path, ref state, ref index, lastIndex);
            if (index > lastIndex)
            {
                break;
            }

            LongPoint previousPoint = path[index - 1];
            SegmentState crossingState = state;
            // With no crossing, the point is stepped over. When neither the old nor the new state
            // is inside, a second crossing is found in reverse and added before this one.
            if (!TryGetCrossing(ClipRegion, path[index], previousPoint, ref crossingState, out LongPoint crossing))
            {
                index++;
            }
            else if (state == SegmentState.Inside)
            {
                AddNode(crossing, true);
            }
            else if (previousState != SegmentState.Inside)
            {
                crossingState = previousState;
                TryGetCrossing(ClipRegion, previousPoint, path[index], ref crossingState, out LongPoint entry);
                AddNode(entry, false);
                AddNode(crossing, false);
            }
            else
            {
                AddNode(crossing, false);
            }
        }
    }
}
