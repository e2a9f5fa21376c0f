/// <summary>
/// Returns the pooled string stored under one fixed numeric key.
/// </summary>
internal static class TextLookup
{
    internal static string ReadLookupText()
    {
        return StringPool.GetString(744366051);
    }
}
