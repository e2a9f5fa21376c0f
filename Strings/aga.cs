// String-table lookups of aga (009); the texts are in strings.tsv.
internal sealed partial class aga
{
    internal static string hso(int id)
    {
        return StringData.Text(id);
    }
}
