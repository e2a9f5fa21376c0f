// String-table lookups of EncryptedStrings (010); the texts are in strings.tsv.
internal sealed partial class EncryptedStrings
{
    internal static string Get(int id)
    {
        return StringData.Text(id);
    }
}
