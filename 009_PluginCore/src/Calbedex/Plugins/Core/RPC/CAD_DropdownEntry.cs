/*
 * One choice inside a CAD_Dropdown, holding a key, the text to display, further details and an Id,
 * all as strings.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_DropdownEntry
    {
        /// <summary>
        /// Key and Id are separate fields; nothing here makes them match or be unique.
        /// </summary>
        private string _key;
        private string _displayValue;
        private string _details;
        private string _id;

        public string Key
        {
            get => _key;
            set => _key = value;
        }

        public string DisplayValue
        {
            get => _displayValue;
            set => _displayValue = value;
        }

        public string Details
        {
            get => _details;
            set => _details = value;
        }

        public string Id
        {
            get => _id;
            set => _id = value;
        }
    }
}
