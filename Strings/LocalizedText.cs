// String-table lookups of LocalizedText (002); the texts are in strings.tsv.
internal sealed partial class LocalizedText
{
    internal static string Resolve(int id)
    {
        return StringData.Text(id);
    }
}
