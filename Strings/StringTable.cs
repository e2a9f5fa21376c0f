// String-table lookups of StringTable (001, 002, 003, 008); the texts are in strings.tsv.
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

    internal static string bsw(int id)
    {
        return StringData.Text(id);
    }

    internal static string bxz(int id)
    {
        return StringData.Text(id);
    }

    internal static string jri(int id)
    {
        return StringData.Text(id);
    }

    internal static string lhp(int id)
    {
        return StringData.Text(id);
    }

    internal static string nyb(int id)
    {
        return StringData.Text(id);
    }
}
