/// <summary>
/// Ref extension helpers for ValueList: they write back the value returned by Add or RemoveAt, or
/// clear the list in place.
/// </summary>
internal static class ValueBufferExtensions
{
    public static void AppendValue<T>(this ref ValueList<T> list, T item)
    {
        list = list.Add(item);
    }
    public static void AppendIndex<T>(this ref ValueList<T> list, int index)
    {
        list = list.RemoveAt(index);
    }
    public static void Reset<T>(this ref ValueList<T> list)
    {
        ValueList<T>.Clear(ref list);
    }
}
