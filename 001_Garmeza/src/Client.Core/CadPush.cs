/*
 * Replaces a dropdown's entries and, when a key is already selected, sets the shown value from the
 * new entry with that key, so the key and the text stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

internal static class DropdownExtensions
{
    public static void ApplyEntries(this BoxPropertyDropdown dropdown, List<BoxPropertyDropdownEntry> entries)
    {
        dropdown.Entries = entries;
        if (!string.IsNullOrEmpty(dropdown.SelectedKey))
        {
            // SingleOrDefault throws if two entries share the selected key. If no entry matches,
            // the entries have already been replaced, but the exception below is raised before
            // Value changes.
            BoxPropertyDropdownEntry boxPropertyDropdownEntry = entries.SingleOrDefault((BoxPropertyDropdownEntry bpde) => bpde.Key == dropdown.SelectedKey);
            if (boxPropertyDropdownEntry == null)
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.LookupString(-337339531), ResourceStrings.LookupString(-337339544));
            }
            string displayValue = boxPropertyDropdownEntry.DisplayValue;
            dropdown.Value = displayValue;
        }
    }
}
