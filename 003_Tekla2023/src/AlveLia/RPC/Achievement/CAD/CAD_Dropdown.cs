/*
 * Holds dropdown entries, a value, selected and original keys, and a selected entry stored apart
 * from SelectedKey.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_Dropdown
    {
        public string Value { get; set; }

        public string SelectedKey { get; set; }

        public string OriginalKey { get; set; }

        public CAD_DropdownEntry SelectedEntry { get; set; }

        public List<CAD_DropdownEntry> Entries { get; set; }

    }

}
