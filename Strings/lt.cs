// String-table lookups of lt (003); the texts are in strings.tsv.
internal sealed partial class lt
{
    internal static string dwe(int id)
    {
        return StringData.Text(id);
    }
}
