/*
 * One dropdown option with a nullable integer key, display text, details and a string ID.
 */
namespace PluginCore.RPC
{
    public class CAD_DropdownEntry
    {
        public int? Key { get; set; }
        public string DisplayValue { get; set; }
        public string Details { get; set; }

        public string Id { get; set; }
    }
}
