/*
 * A last-in-first-out stack kept on a linked list, pushing and popping at its head.
 */
using System.Collections.Generic;

internal sealed class LinkedStack<T0> : LinkedList<T0>
{
    public T0 Pop()
    {
        // On an empty stack, Pop and Peek return default(T0), such as null or 0, instead of
        // throwing.
        if (base.First == null)
        {
            return default(T0);
        }
        T0 result = base.First.Value;
        RemoveFirst();
        return result;
    }

    public T0 Peek()
    {
        return base.First != null ? base.First.Value : default(T0);
    }

    public void Push(T0 item)
    {
        AddFirst(item);
    }
}
