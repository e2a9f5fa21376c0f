// String-table lookups of Strings (003, 009, 010); the texts are in strings.tsv.
internal sealed partial class Strings
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }
}
