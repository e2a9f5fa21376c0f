/*
 * Recycles T instances through a lock-guarded queue. GetObject dequeues one if any, and otherwise
 * builds a new T with a delegate compiled once per T. SetObject queues an instance back.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

internal sealed class ObjectPool<T> : IObjectHolder where T : class, IEntityLifecycle<T>, new()
{
    private readonly Queue<T> items = new Queue<T>();

    private static readonly Func<T> factory =
        Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();

    public object GetObject()
    {
        lock (items)
        {
            if (items.Count > 0)
                return items.Dequeue();
        }

        return factory();
    }

    public void SetObject(object value)
    {
        lock (items)
        {
            // Because of the as cast, a value that is not a T is queued as null.
            items.Enqueue(value as T);
        }
    }
}
