// String-table lookups of blw (003); the texts are in strings.tsv.
internal sealed partial class blw
{
    internal static string pnc(int id)
    {
        return StringData.Text(id);
    }
}
