/// <summary>
/// Ref extensions on the ItemSet&lt;T&gt; struct that write the result of an append, a
/// remove-at-index or a clear back into the caller's variable, so each call updates that variable
/// in place.
/// </summary>
internal static class CollectionExtensions2
{
	public static void AppendItem<T>(this ref ItemSet<T> set, T item)
	{
		set = set.Append(item);
	}

	public static void AppendIndex<T>(this ref ItemSet<T> set, int index)
	{
		set = set.RemoveAt(index);
	}

	public static void Reset<T>(this ref ItemSet<T> set)
	{
		ItemSet<T>.Clear(ref set);
	}
}
