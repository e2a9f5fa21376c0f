// String-table lookups of ResourceText (010); the texts are in strings.tsv.
internal sealed partial class ResourceText
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }
}
