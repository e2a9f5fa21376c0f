/*
 * Turns each path into a ring of linked nodes and sorts its turning points by Y direction.
 * Vertices where Y starts to rise again go into the owner queue through QueueEdge. Vertices where
 * Y starts to fall are flagged LocalMax. Every node created is appended to the shared list, and
 * the LocalMin flag stops any node from being queued twice.
 */
using System.Collections.Generic;

/// <summary>
/// Baut aus Pfaden verkettete Knoten und sammelt die lokalen Minima
/// </summary>
internal static class OutlineTracer
{
	/// <summary>
	/// LocalMin also marks a node as already queued, so a node reached a second time adds no second
	/// owner.
	/// </summary>
	internal static void QueueEdge(TreeNode4 node, PathKind kind, bool isOpen, List<NodeOwner> queue)
	{
		if ((node.payload & VertexFlags.LocalMin) != VertexFlags.None) return;
		node.payload |= VertexFlags.LocalMin;
		NodeOwner owner = new NodeOwner(node, kind, isOpen);
		queue.Add(owner);
	}

	internal static void TraceOutlines(Matrix paths, PathKind kind, bool isOpen, List<NodeOwner> queue, List<TreeNode4> nodes)
	{
		int total = 0;
		foreach (PointList path in paths) total += path.Count;
		// Reserves room for every point up front; repeated consecutive points add no node, so some
		// of that room may go unused.
		nodes.Capacity = nodes.Count + total;

		foreach (PointList path in paths)
		{
			TreeNode4 first = null;
			TreeNode4 last = null;
			foreach (Point2 point in path)
			{
				if (first == null)
				{
					first = new TreeNode4(point, VertexFlags.None, null);
					nodes.Add(first);
					last = first;
				}
				else if (last.key != point)
				{
					TreeNode4 node = new TreeNode4(point, VertexFlags.None, last);
					nodes.Add(node);
					// Each new node becomes the older node's previous, so walking previous from
					// first visits the points in their given order.
					last.previous = node;
					last = node;
				}
			}

			// Skips paths that produced no node, or whose last node has no next link.
			if (last == null || last.next == null) continue;
			// A closed path that repeats its start point at the end drops that repeated node
			// before the ring is closed.
			if (!isOpen && last.key == first.key) last = last.next;
			last.previous = first;
			first.next = last;
			// A closed ring left with a single node has no edges to trace.
			if (!isOpen && last.previous == last) continue;

			bool goingUp;
			if (isOpen)
			{
				TreeNode4 current = first.previous;
				while (current != first && current.key.Y == first.key.Y) current = current.previous;
				goingUp = current.key.Y <= first.key.Y;
				if (goingUp)
				{
					first.payload = VertexFlags.OpenStart;
					QueueEdge(first, kind, true, queue);
				}
				else
				{
					first.payload = VertexFlags.OpenStart | VertexFlags.LocalMax;
				}
			}
			else
			{
				TreeNode4 before = first.next;
				while (before != first && before.key.Y == first.key.Y) before = before.next;
				// A closed path whose Y values are all equal has no turning point.
				if (before == first) continue;
				goingUp = before.key.Y > first.key.Y;
			}

			bool startedUp = goingUp;
			TreeNode4 prior = first;
			// Y values 0,5,10,5 on a closed path start goingUp; 0 to 5 flags the first node
			// LocalMax, then 10 to 5 queues the node at 10.
			for (TreeNode4 current = first.previous; current != first; current = current.previous)
			{
				if (current.key.Y > prior.key.Y && goingUp)
				{
					prior.payload |= VertexFlags.LocalMax;
					goingUp = false;
				}
				else if (current.key.Y < prior.key.Y && !goingUp)
				{
					goingUp = true;
					QueueEdge(prior, kind, isOpen, queue);
				}
				prior = current;
			}

			// The last point of an open path is always a turning point: it is flagged LocalMax if
			// still goingUp, otherwise queued.
			if (isOpen)
			{
				prior.payload |= VertexFlags.OpenEnd;
				if (goingUp) prior.payload |= VertexFlags.LocalMax;
				else QueueEdge(prior, kind, isOpen, queue);
			}
			else if (goingUp != startedUp)
			{
				// A change of direction across the wrap makes the last visited node a turn,
				// handled the opposite way to the start.
				if (startedUp) QueueEdge(prior, kind, false, queue);
				else prior.payload |= VertexFlags.LocalMax;
			}
		}
	}
}
