using System;
using System.Collections.Generic;

internal sealed class ArraySorter<T0> where T0 : class
{
    private IndexedHeap<T0>.LessThan lessThan;
    private IndexedHeap<T0> heap;
    private T0[] items;
    private int[] order;
    private int count;
    private int capacity;
    private bool sorted;
    public ArraySorter(int initialCapacity, IndexedHeap<T0>.LessThan lessThan)
    {
        this.lessThan = lessThan;
        this.heap = new IndexedHeap<T0>(initialCapacity, lessThan);
        this.items = new T0[initialCapacity];
        this.count = 0;
        this.capacity = initialCapacity;
        this.sorted = false;
    }

    public bool IsEmpty()
    {
        if (this.count != 0)
        {
            return false;
        }
        return this.heap.IsEmpty();
    }

    private static void Swap(ref int first, ref int second)
    {
        int temp = first;
        first = second;
        second = temp;
    }

    public void Sort()
    {
        Stack<Range2> ranges = new Stack<Range2>();
        uint seed = 2016473283U;
        int low = 0;
        int high = this.count - 1;
        this.order = new int[this.count + 1];
        int value = 0;
        int i = low;
        for (; i <= high; i++)
        {
            this.order[i] = value;
            value++;
        }

        Range2 range = default(Range2);
        range.low = low;
        range.high = high;
        ranges.Push(range);
        while (ranges.Count > 0)
        {
            Range2 current = ranges.Pop();
            low = current.low;
            high = current.high;
            int j;
            while (high > low + 10)
            {
                seed = seed * 1539415821U + 1U;
                i = low + (int)((long)(ulong)seed % (long)(high - low + 1));
                value = this.order[i];
                this.order[i] = this.order[low];
                this.order[low] = value;
                i = low - 1;
                j = high + 1;
                for (; ; )
                {
                    i++;
                    if (this.lessThan(this.items[this.order[i]], this.items[value]))
                    {
                        do
                        {
                            j--;
                        } while (!this.lessThan(this.items[value], this.items[this.order[j]]));
                        ArraySorter<T0>.Swap(ref this.order[i], ref this.order[j]);
                        if (i >= j)
                        {
                            break;
                        }
                    }
                }

                ArraySorter<T0>.Swap(ref this.order[i], ref this.order[j]);
                if (i - low < high - j)
                {
                    range = default(Range2);
                    range.low = j + 1;
                    range.high = high;
                    ranges.Push(range);
                    high = i - 1;
                }
                else
                {
                    range = default(Range2);
                    range.low = low;
                    range.high = i - 1;
                    ranges.Push(range);
                    low = j + 1;
                }
            }

            i = low + 1;
            for (; i <= high; i++)
            {
                value = this.order[i];
                j = i;
                for (; j > low && !this.lessThan(this.items[value], this.items[this.order[j - 1]]); j--)
                {
                    this.order[j] = this.order[j - 1];
                }

                this.order[j] = value;
            }
        }

        this.capacity = this.count;
        this.sorted = true;
        this.heap.Heapify();
    }

    public PackedFlags Add(T0 item)
    {
        if (this.sorted)
        {
            return this.heap.Enqueue(item);
        }
        int index = this.count;
        int newCount = this.count + 1;
        this.count = newCount;
        if (newCount >= this.capacity)
        {
            this.capacity <<= 1;
            Array.Resize<T0>(ref this.items, this.capacity);
        }
        this.items[index] = item;
        PackedFlags handle = default(PackedFlags);
        handle.packedValue = -(index + 1);
        return handle;
    }

    public T0? Pop()
    {
        if (this.count == 0)
        {
            return this.heap.Dequeue();
        }
        T0? item = this.items[this.order[this.count - 1]];
        if (!this.heap.IsEmpty())
        {
            T0? top = this.heap.Peek();
            if (this.lessThan(top, item))
            {
                return this.heap.Dequeue();
            }
        }
        for (; --this.count > 0 && this.items[this.order[this.count - 1]] == null;)
        {
        }
        return item;
    }

    public T0? Peek()
    {
        if (this.count == 0)
        {
            return this.heap.Peek();
        }
        T0? item = this.items[this.order[this.count - 1]];
        if (!this.heap.IsEmpty())
        {
            T0? top = this.heap.Peek();
            if (this.lessThan(top, item))
            {
                return top;
            }
        }
        return item;
    }

    public void Remove(PackedFlags handle)
    {
        int index = handle.packedValue;
        if (index >= 0)
        {
            this.heap.Remove(handle);
            return;
        }
        index = -(index + 1);
        this.items[index] = default(T0);
        for (; this.count > 0 && this.items[this.order[this.count - 1]] == null;)
        {
            this.count--;
        }
    }

    private struct Range2
    {
        internal int low;
        internal int high;
    }
}
