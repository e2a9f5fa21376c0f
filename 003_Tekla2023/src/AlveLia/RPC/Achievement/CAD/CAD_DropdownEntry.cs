/*
 * Holds one dropdown option: a key, display text, details and an id.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_DropdownEntry
    {
        public string Key { get; set; }

        public string DisplayValue { get; set; }

        public string Details { get; set; }

        public string Id { get; set; }
    }

}
