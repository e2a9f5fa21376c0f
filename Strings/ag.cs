// String-table lookups of ag (010); the texts are in strings.tsv.
internal sealed partial class ag
{
    internal static string bxn(int id)
    {
        return StringData.Text(id);
    }
}
