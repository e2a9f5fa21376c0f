// String-table lookups of to (001); the texts are in strings.tsv.
internal sealed partial class to
{
    internal static string exg(int id)
    {
        return StringData.Text(id);
    }
}
