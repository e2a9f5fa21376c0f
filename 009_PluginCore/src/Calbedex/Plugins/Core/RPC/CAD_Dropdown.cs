/*
 * Models a selectable list of CAD_DropdownEntry items together with the current choice, kept both
 * as a key and as an entry, plus the key it started from and a free Value string.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_Dropdown
    {
        private string _value;
        /// <summary>
        /// The setters are independent, so changing SelectedKey leaves SelectedEntry and
        /// OriginalKey as they were.
        /// </summary>
        private string _selectedKey;
        private string _originalKey;
        private CAD_DropdownEntry _selectedEntry;
        private System.Collections.Generic.List<CAD_DropdownEntry> _entries;

        public string Value
        {
            get => _value;
            set => _value = value;
        }

        public string SelectedKey
        {
            get => _selectedKey;
            set => _selectedKey = value;
        }

        public string OriginalKey
        {
            get => _originalKey;
            set => _originalKey = value;
        }

        public CAD_DropdownEntry SelectedEntry
        {
            get => _selectedEntry;
            set => _selectedEntry = value;
        }

        public System.Collections.Generic.List<CAD_DropdownEntry> Entries
        {
            get => _entries;
            set => _entries = value;
        }
    }
}
