/*
 * Stores a short sequence without allocating for zero or one item: a state flag selects no value,
 * one inline value, or a List<T> created on the second Add. Because this is a struct, Add and
 * RemoveAt change the variable they are called on and return a copy. Once in the Multiple state
 * every copy shares the same List<T>, so a change through one copy shows in the others. Clear
 * takes the list by ref so that it changes the caller's variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal struct ValueList<T> : IEnumerable<T>
{
    private ListState state;
    private T single;
    private List<T> items;

    public ValueList(T value)
    {
        state = ListState.Single;
        single = value;
        items = null;
    }

    /// <summary>
    /// Example: from a default value (Empty), Add(a) stores a inline, Add(b) moves both into a new
    /// list [a, b], and Add(c) appends to give [a, b, c].
    /// </summary>
    public ValueList<T> Add(T value)
    {
        switch (state)
        {
            case ListState.Empty:
                state = ListState.Single;
                single = value;
                break;
            case ListState.Single:
                items = new List<T> { single, value };
                state = ListState.Multiple;
                break;
            case ListState.Multiple:
                items.Add(value);
                break;
        }
        return this;
    }

    /// <summary>
    /// The Multiple state never goes back to Single or Empty, so removing the last item leaves
    /// Count() at 0 in that state. An out-of-range index there is reported by
    /// List&lt;T&gt;.RemoveAt.
    /// </summary>
    public ValueList<T> RemoveAt(int index)
    {
        switch (state)
        {
            case ListState.Empty:
                throw new ArgumentOutOfRangeException();
            case ListState.Single:
                if (index != 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                state = ListState.Empty;
                break;
            case ListState.Multiple:
                items.RemoveAt(index);
                break;
        }
        return this;
    }

    public static void Clear(ref ValueList<T> list)
    {
        switch (list.state)
        {
            case ListState.Empty:
            case ListState.Single:
                list.state = ListState.Empty;
                break;
            // The list is emptied but kept, so later Adds append to it.
            case ListState.Multiple:
                list.items.Clear();
                break;
        }
    }

    public int Count()
    {
        switch (state)
        {
            case ListState.Empty:
                return 0;
            case ListState.Single:
                return 1;
            case ListState.Multiple:
                return items.Count;
        }
        throw new InvalidOperationException();
    }

    public IEnumerator<T> GetEnumerator()
    {
        switch (state)
        {
            case ListState.Empty:
                return new Enumerator2(default(T), 0);
            case ListState.Single:
                return new Enumerator2(single, 1);
            case ListState.Multiple:
                return items.GetEnumerator();
        }
        throw new InvalidOperationException();
    }

    public void ForEach(Action<T> action)
    {
        switch (state)
        {
            case ListState.Single:
                action(single);
                break;
            case ListState.Multiple:
                foreach (T item in items)
                {
                    action(item);
                }
                break;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private enum ListState
    {
        Empty,
        Single,
        Multiple
    }

    private struct Enumerator2 : IEnumerator<T>
    {
        private T current;
        private int index;
        private int count;

        /// <summary>
        /// index starts before the first item: with count 0 MoveNext returns false at once, and
        /// with count 1 it returns true once, yielding value.
        /// </summary>
        internal Enumerator2(T value, int count = 1)
        {
            current = value;
            index = -1;
            this.count = count;
        }

        public object Current
        {
            get { return current; }
        }

        T IEnumerator<T>.Current
        {
            get { return current; }
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            index++;
            return index < count;
        }

        public void Reset()
        {
            index = -1;
        }
    }
}
