/*
 * A last-in-first-out stack built on a linked list, where Push, Pop and Peek all work at the
 * front.
 */
using System.Collections.Generic;

internal sealed class LinkedStack<T0> : LinkedList<T0>
{
	public T0 Pop()
	{
		// An empty stack returns default instead of throwing, so a stored default value looks the
		// same as an empty stack.
		if (base.First == null)
		{
			T0 result = default(T0);
			return result;
		}
		T0 value = base.First.Value;
		RemoveFirst();
		return value;
	}

	public T0 Peek()
	{
		if (base.First != null)
		{
			T0 value = base.First.Value;
			return value;
		}
		T0 result = default(T0);
		return result;
	}

	public void Push(T0 item)
	{
		AddFirst(item);
	}
}
