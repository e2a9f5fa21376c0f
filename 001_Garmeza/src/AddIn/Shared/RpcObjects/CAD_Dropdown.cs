using System.Collections.Generic;


namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Serializable dropdown for C# "bridge"
    /// </summary>
    public class CAD_Dropdown
    {
        /// <summary>
        /// Display value
        /// </summary>
        public string Value { get; set; } = "";
        /// <summary>
        /// Currently selected item key
        /// </summary>
        public string SelectedKey { get; set; } = "";
        /// <summary>
        /// Original item key
        /// </summary>
        public string OriginalKey { get; set; } = "";
        /// <summary>
        /// Selected entry
        /// </summary>
        public CAD_DropdownEntry SelectedEntry { get; set; } = null;
        /// <summary>
        /// List of dropdown entries
        /// </summary>
        public List<CAD_DropdownEntry> Entries { get; set; }
    }
}
