/*
 * Turns contours into circular doubly linked half-edge loops and marks the local minima and local
 * maxima of each loop by Y. The minima are flagged on their edges. The maxima, along with a few
 * start and end edges, are queued once each into a shared pending list through QueueEdge. The
 * Queued flag on each edge keeps the same edge from entering that list twice, even across calls.
 */
using System.Collections.Generic;

internal static class EdgeLoopBuilder
{
    /// <summary>
    /// Adds the edge to pending at most once: the first call sets Queued and records the
    /// orientation and closed mode, and any later call for the same edge returns without change.
    /// </summary>
    internal static void QueueEdge(HalfEdge edge, Orientation orientation, bool closed, List<PendingEdge> pending)
    {
        if ((edge.Flags & EdgeFlags.Queued) != 0)
        {
            return;
        }

        edge.Flags |= EdgeFlags.Queued;
        var pendingEdge = new PendingEdge(edge, orientation, closed);
        pending.Add(pendingEdge);
    }

    internal static void TraceLoops(ElementList contours, Orientation orientation, bool closed, List<PendingEdge> pending, List<HalfEdge> edges)
    {
        // Counts all vertices first so the edge list grows once, not once per added edge.
        int total = 0;
        foreach (Contour contour in contours)
        {
            total += contour.Count;
        }

        edges.Capacity = edges.Count + total;
        foreach (Contour contour in contours)
        {
            HalfEdge first = null;
            HalfEdge last = null;
            HalfEdge current;
            foreach (Element2 vertex in contour)
            {
                if (first == null)
                {
                    first = new HalfEdge(vertex, EdgeFlags.None, null);
                    edges.Add(first);
                    last = first;
                }
                else if (last.Vertex != vertex)
                {
                    current = new HalfEdge(vertex, EdgeFlags.None, last);
                    edges.Add(current);
                    last.Next = current;
                    last = current;
                }
            }

            // A contour with fewer than two distinct vertices forms no loop and is dropped.
            if (last == null || last.Prev == null)
            {
                continue;
            }

            // An open path whose end repeats its start loses that last edge, so the closing link
            // does not double the start vertex.
            if (!closed && last.Vertex == first.Vertex)
            {
                last = last.Prev;
            }

            last.Next = first;
            first.Prev = last;
            // After that drop, a path left with one edge would link to itself, so it is skipped.
            if (!closed && ReferenceEquals(last.Next, last))
            {
                continue;
            }

            bool descending;
            if (closed)
            {
                // Finds the first vertex ahead whose Y differs from the start. A loop that is flat
                // all the way round ends back at first with equal Y and counts as descending.
                current = first.Next;
                while (!ReferenceEquals(current, first) && current.Vertex.Y == first.Vertex.Y)
                {
                    current = current.Next;
                }

                descending = current.Vertex.Y <= first.Vertex.Y;
                if (descending)
                {
                    first.Flags = EdgeFlags.Start;
                    QueueEdge(first, orientation, true, pending);
                }
                else
                {
                    first.Flags = EdgeFlags.Start | EdgeFlags.LocalMinimum;
                }
            }
            else
            {
                // For open paths the direction into the start is taken from the nearest earlier
                // vertex with a different Y. A path that is flat throughout is skipped.
                last = first.Prev;
                while (!ReferenceEquals(last, first) && last.Vertex.Y == first.Vertex.Y)
                {
                    last = last.Prev;
                }

                if (ReferenceEquals(last, first))
                {
                    continue;
                }

                descending = last.Vertex.Y > first.Vertex.Y;
            }

            bool initialDescending = descending;
            last = first;
            // Y rising after a descent flags the previous edge as a local minimum. Y falling after
            // a rise queues the previous edge as a peak. Equal Y keeps the current direction. For
            // example, Y values 0, 2, 1 on a closed loop flag 0 as a minimum, queue 2, and then
            // flag 1 as End and a minimum.
            for (current = first.Next; !ReferenceEquals(current, first); current = current.Next)
            {
                if (current.Vertex.Y > last.Vertex.Y && descending)
                {
                    last.Flags |= EdgeFlags.LocalMinimum;
                    descending = false;
                }
                else if (current.Vertex.Y < last.Vertex.Y && !descending)
                {
                    descending = true;
                    QueueEdge(last, orientation, closed, pending);
                }

                last = current;
            }

            // Closed loops mark their last edge End and settle it by the final direction.
            if (closed)
            {
                last.Flags |= EdgeFlags.End;
                if (descending)
                {
                    last.Flags |= EdgeFlags.LocalMinimum;
                }
                else
                {
                    QueueEdge(last, orientation, closed, pending);
                }
            }
            else if (descending != initialDescending)
            {
                if (initialDescending)
                {
                    QueueEdge(last, orientation, false, pending);
                }
                else
                {
                    last.Flags |= EdgeFlags.LocalMinimum;
                }
            }
        }
    }
}
