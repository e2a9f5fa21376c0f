/*
 * Plain data holders for a dropdown with no logic of their own: one class keeps the value, the
 * selected and original keys, the selected entry and the entry list, and the other describes one
 * option. Each property wraps its field directly, so SelectedEntry and SelectedKey are never kept
 * in step.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    /// <summary>
    /// Class for building combo box entries. Used to bind the Value, keys and all
    /// BoxPropertyDropdownEntrys as either combobox items or dropdown entries.
    /// </summary>
    public class BoxPropertyDropdown
    {
        private string _value;
        private string _selectedKey;
        /// <summary>
        /// A separate field, so changing SelectedKey leaves the original key as it was.
        /// </summary>
        private string _originalKey;
        private BoxPropertyDropdownEntry _selectedEntry;
        /// <summary>
        /// Has no initializer, so Entries is null until a caller assigns a list.
        /// </summary>
        private List<BoxPropertyDropdownEntry> _entries;

        public string Value { get => _value; set => _value = value; }
        public string SelectedKey { get => _selectedKey; set => _selectedKey = value; }
        public string OriginalKey { get => _originalKey; set => _originalKey = value; }
        public BoxPropertyDropdownEntry SelectedEntry { get => _selectedEntry; set => _selectedEntry = value; }
        public List<BoxPropertyDropdownEntry> Entries { get => _entries; set => _entries = value; }
    }

    /// <summary>
    /// Individual dropdown entry.
    /// </summary>
    public class BoxPropertyDropdownEntry
    {
        private string _key;
        private string _displayValue;
        private string _details;
        private string _id;
        /// <summary>
        /// Defaults to false, so entries are enabled unless this is set.
        /// </summary>
        private bool _isDisabled;

        public string Key { get => _key; set => _key = value; }
        public string DisplayValue { get => _displayValue; set => _displayValue = value; }
        public string Details { get => _details; set => _details = value; }
        public string Id { get => _id; set => _id = value; }
        public bool IsDisabled { get => _isDisabled; set => _isDisabled = value; }
    }
}
