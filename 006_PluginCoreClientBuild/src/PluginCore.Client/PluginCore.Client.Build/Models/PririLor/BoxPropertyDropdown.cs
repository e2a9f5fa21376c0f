/*
 * Holds a dropdown's state: a value, the selected and original keys, the selected entry and all
 * entries. BoxProperty reads SelectedEntry and Entries from it.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxPropertyDropdown
    {
        public string Value { get; set; }
        public string SelectedKey { get; set; }
        public string OriginalKey { get; set; }
        public BoxPropertyDropdownEntry SelectedEntry { get; set; }
        public List<BoxPropertyDropdownEntry> Entries { get; set; }
    }
}
