// String-table lookups of ResourceLookup (010); the texts are in strings.tsv.
internal sealed partial class ResourceLookup
{
    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }
}
