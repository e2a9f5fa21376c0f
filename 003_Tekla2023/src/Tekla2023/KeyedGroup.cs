/// <summary>
/// An item together with the items that were joined to it (the result of a group join,
/// see EnumerableExtensions.SemiJoin and AntiJoin): GetKey() gives the item, GetValue() the joined items.
/// </summary>
internal sealed class KeyedGroup<TKey, TValue>
{
    private readonly TKey key;

    private readonly TValue value;

    public KeyedGroup(TKey key, TValue value)
    {
        this.key = key;
        this.value = value;
    }

    /// <summary>The item that the group was made for.</summary>
    public TKey GetKey()
    {
        return key;
    }

    /// <summary>The items joined to it.</summary>
    public TValue GetValue()
    {
        return value;
    }
}
