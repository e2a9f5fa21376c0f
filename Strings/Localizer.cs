// String-table lookups of Localizer (001); the texts are in strings.tsv.
namespace PririLorExport
{
    internal sealed partial class Localizer
    {
        internal static string GetString(int id)
        {
            return StringData.Text(id);
        }
    }
}
