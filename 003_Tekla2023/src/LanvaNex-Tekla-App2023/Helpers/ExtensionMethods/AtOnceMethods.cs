/// <summary>
/// Ref extension methods that let a TrackedList value be appended to or reset in place, by writing
/// the returned or reset list back through the ref.
/// </summary>
internal static class TrackedListExtensions
{
    public static void AddItem<T>(this ref TrackedList<T> list, T value)
    {
        list = list.Append(value);
    }

    public static void AddIndex<T>(this ref TrackedList<T> list, int index)
    {
        list = list.AppendIndex(index);
    }

    public static void Clear<T>(this ref TrackedList<T> list)
    {
        TrackedList<T>.Reset(ref list);
    }
}
