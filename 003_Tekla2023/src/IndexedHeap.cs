/*
 * Binary heap ordered by a caller-supplied LessThan, with the smallest item at the root, plus
 * handles that can remove any item. heap maps 1-based positions to slot numbers, and each HeapNode
 * in nodes holds its item and current position, so every move updates both arrays. Enqueue only
 * appends until Heapify orders everything once; after that, Enqueue sifts each new item up. Freed
 * slots are chained through their position fields, starting at freeList.
 */
using System;

internal sealed class IndexedHeap<T0> where T0 : class
{
    private LessThan lessThan;
    private int[] heap;
    private HeapNode[] nodes;
    private int count;
    private int capacity;
    private int freeList;
    private bool isHeapified;

    public bool IsEmpty()
    {
        return count == 0;
    }

    public IndexedHeap(int initialCapacity, LessThan comparer)
    {
        lessThan = comparer;
        heap = new int[initialCapacity + 1];
        nodes = new HeapNode[initialCapacity + 1];
        count = 0;
        capacity = initialCapacity;
        freeList = 0;
        isHeapified = false;
        // Slot 1 exists before any Enqueue, so Peek and Dequeue on a new, empty heap return its
        // null value instead of failing.
        heap[1] = 1;
        nodes[1] = new HeapNode();
    }

    private void SiftDown(int index)
    {
        int node = heap[index];
        while (true)
        {
            int child = index << 1;
            // Takes the right child only when it exists (child < count) and is strictly smaller,
            // so ties go to the left child.
            if (child < count && lessThan(nodes[heap[child + 1]].value, nodes[heap[child]].value))
            {
                child++;
            }
            int childNode = heap[child];
            if (child <= count && !lessThan(nodes[node].value, nodes[childNode].value))
            {
                heap[index] = childNode;
                nodes[childNode].position = index;
                index = child;
                continue;
            }
            break;
        }
        heap[index] = node;
        nodes[node].position = index;
    }

    private void SiftUp(int index)
    {
        int node = heap[index];
        while (true)
        {
            int parent = index >> 1;
            int parentNode = heap[parent];
            if (parent == 0 || lessThan(nodes[parentNode].value, nodes[node].value))
            {
                break;
            }
            heap[index] = parentNode;
            nodes[parentNode].position = index;
            index = parent;
        }
        heap[index] = node;
        nodes[node].position = index;
    }

    public void Heapify()
    {
        for (int i = count; i >= 1; i--)
        {
            SiftDown(i);
        }
        isHeapified = true;
    }

    public PackedFlags Enqueue(T0 item)
    {
        int position = (count = count + 1);
        // Grows before the new position's children can fall outside the arrays. For example,
        // capacity 4 with a third item gives 6 > 4, so capacity becomes 8 and both arrays get
        // length 9.
        if (position * 2 > capacity)
        {
            capacity <<= 1;
            Array.Resize(ref heap, capacity + 1);
            Array.Resize(ref nodes, capacity + 1);
        }
        int slot;
        if (freeList == 0)
        {
            slot = position;
        }
        else
        {
            slot = freeList;
            // A freed slot stores the next free slot in its position field, so taking the head
            // pops that chain.
            freeList = nodes[slot].position;
        }
        heap[position] = slot;
        if (nodes[slot] == null)
        {
            nodes[slot] = new HeapNode
            {
                value = item,
                position = position
            };
        }
        else
        {
            nodes[slot].position = position;
            nodes[slot].value = item;
        }
        if (isHeapified)
        {
            SiftUp(position);
        }
        // The slot number is the handle that Remove needs. Once that item is dequeued or removed,
        // the slot can be handed out again.
        return new PackedFlags
        {
            packedValue = slot
        };
    }

    public T0 Dequeue()
    {
        int slot = heap[1];
        T0 value = nodes[slot].value;
        // The last entry moves into the root, and the old root's slot joins the free chain. When
        // only one item was left, count reaches zero and no sift is needed.
        if (count > 0)
        {
            heap[1] = heap[count];
            nodes[heap[1]].position = 1;
            nodes[slot].value = default(T0);
            nodes[slot].position = freeList;
            freeList = slot;
            if (--count > 0)
            {
                SiftDown(1);
            }
        }
        return value;
    }

    public T0 Peek()
    {
        return nodes[heap[1]].value;
    }

    public void Remove(PackedFlags handle)
    {
        int slot = handle.packedValue;
        int position = nodes[slot].position;
        heap[position] = heap[count];
        nodes[heap[position]].position = position;
        // If the removed entry was the last one, position now exceeds count and nothing moves.
        // Otherwise the replacement sifts down when it is at the root or its parent is strictly
        // smaller, and sifts up in every other case.
        if (position <= --count)
        {
            if (position <= 1 || lessThan(nodes[heap[position >> 1]].value, nodes[heap[position]].value))
            {
                SiftDown(position);
            }
            else
            {
                SiftUp(position);
            }
        }
        nodes[slot].value = default(T0);
        nodes[slot].position = freeList;
        freeList = slot;
    }

    internal sealed class HeapNode
    {
        internal T0 value;

        internal int position;
    }

    public delegate bool LessThan(T0 left, T0 right);
}
