// String-table lookups of StringPool (002); the texts are in strings.tsv.
internal sealed partial class StringPool
{
    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }
}
