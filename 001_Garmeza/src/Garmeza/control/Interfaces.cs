using System;
using System.Collections.Generic;
using System.Linq.Expressions;

internal sealed class ObjectPool<T> : IValueStore where T : class, IEntity<T>, new()
{
    private Queue<T> _itaaaOptionPool = new Queue<T>();
    private static readonly Func<T> _itaaaFactory = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();

    /// <inheritdoc />
    public object Rent()
    {
        lock (_itaaaOptionPool)
        {
            if (_itaaaOptionPool.Count > 0)
            { return _itaaaOptionPool.Dequeue(); }
        }

        return _itaaaFactory();
    }

    /// <inheritdoc />
    public void Return(object option)
    {
        lock (_itaaaOptionPool)
        { _itaaaOptionPool.Enqueue(option as T); }
    }
}
