// String-table lookups of StringResolver (011); the texts are in strings.tsv.
internal sealed partial class StringResolver
{
    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }
}
