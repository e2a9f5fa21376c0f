// String-table lookups of avf (009); the texts are in strings.tsv.
internal sealed partial class avf
{
    internal static string lrr(int id)
    {
        return StringData.Text(id);
    }
}
