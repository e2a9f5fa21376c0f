// String-table lookups of Messages (002); the texts are in strings.tsv.
internal sealed partial class Messages
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }

    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }
}
