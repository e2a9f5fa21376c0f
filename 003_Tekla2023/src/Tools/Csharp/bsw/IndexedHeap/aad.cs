/// <summary>
/// Handle of an item put into an <see cref="IndexedHeap{T0}"/>: the slot that the item occupies,
/// given back by Enqueue and taken by Remove.
/// </summary>
internal struct aad
{
    public int hyw;
}
