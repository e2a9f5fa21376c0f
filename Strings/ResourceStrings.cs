// String-table lookups of ResourceStrings (001, 003, 008, 010); the texts are in strings.tsv.
internal sealed partial class ResourceStrings
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }

    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }

    internal static string LookupString(int id)
    {
        return StringData.Text(id);
    }
}
