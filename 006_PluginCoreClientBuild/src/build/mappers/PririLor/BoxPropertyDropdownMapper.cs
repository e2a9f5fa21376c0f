/*
 * Converts a whole dropdown in both directions between CAD_Dropdown and BoxPropertyDropdown. The
 * selected entry and each list entry are passed to the entry mapper, and the string fields are
 * copied as they are.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxPropertyDropdownMapper
    {
        internal static BoxPropertyDropdown MapToInternal(this CAD_Dropdown dropdown)
        {
            if (dropdown == null)
                return null;

            // SelectedEntry comes out null when the source has none, because the entry mapper
            // returns null for null. Entries stays null when the source list is null; otherwise
            // List.ConvertAll builds a new list of the same length, converting each element in
            // turn.
            return new BoxPropertyDropdown()
            {
                Value = dropdown.Value,
                SelectedKey = dropdown.SelectedKey,
                OriginalKey = dropdown.OriginalKey,
                SelectedEntry = dropdown.SelectedEntry.MapToInternal(),
                Entries = dropdown.Entries?.ConvertAll(BoxPropertyDropdownEntryMapper.MapToInternal)
            };
        }

        internal static CAD_Dropdown MapToPririLor(this BoxPropertyDropdown dropdown)
        {
            if (dropdown == null)
                return null;

            return new CAD_Dropdown()
            {
                Value = dropdown.Value,
                SelectedKey = dropdown.SelectedKey,
                OriginalKey = dropdown.OriginalKey,
                SelectedEntry = dropdown.SelectedEntry.MapToPririLor(),
                Entries = dropdown.Entries?.ConvertAll(BoxPropertyDropdownEntryMapper.MapToPririLor)
            };
        }
    }
}
