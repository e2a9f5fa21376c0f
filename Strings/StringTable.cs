// String-table lookups of StringTable (001, 002, 003, 008, 009, 010); the texts are in strings.tsv.
internal sealed partial class StringTable
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }

    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }

    internal static string Resolve(int id)
    {
        return StringData.Text(id);
    }
}
