// String-table lookups of Resources (002, 008); the texts are in strings.tsv.
internal sealed partial class Resources
{
    internal static string GetString(int id)
    {
        return StringData.Text(id);
    }
}
