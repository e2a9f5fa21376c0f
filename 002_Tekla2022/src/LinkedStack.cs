/*
 * A last-in-first-out stack built on a linked list, whose first node is the top.
 */
using System.Collections.Generic;

internal sealed class LinkedStack<T> : LinkedList<T>
{
    public T Pop()
    {
        // An empty stack returns default(T) from Pop and Peek, and never throws.
        if (First == null)
        {
            return default(T);
        }
        T value = First.Value;
        RemoveFirst();
        return value;
    }

    public T Peek()
    {
        if (First == null)
        {
            return default(T);
        }
        return First.Value;
    }

    public void Push(T item)
    {
        AddFirst(item);
    }
}
