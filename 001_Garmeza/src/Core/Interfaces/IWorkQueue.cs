/*
 * Work queue contract: dequeue, enqueue with model change args, add values in bulk, remove.
 */
using System.Collections.Generic;

internal interface IWorkQueue<TItem, TValue> {
    TItem Dequeue();

    void Enqueue(TItem item, ModelChangeArgs<TValue> args);

    void AddRange(ICollection<TValue> values);

    void Remove(TItem item);
}
