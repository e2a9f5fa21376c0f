/*
 * Converts a dropdown entry in both directions between the generated client's CAD_DropdownEntry
 * and the internal BoxPropertyDropdownEntry, copying Key, DisplayValue, Details and Id unchanged.
 * The dropdown mapper uses both methods for its selected entry and for its entry list.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxPropertyDropdownEntryMapper
    {
        internal static BoxPropertyDropdownEntry MapToInternal(this CAD_DropdownEntry dropdownEntry)
        {
            if (dropdownEntry == null)
                return null;

            return new BoxPropertyDropdownEntry()
            {
                Key = dropdownEntry.Key,
                DisplayValue = dropdownEntry.DisplayValue,
                Details = dropdownEntry.Details,
                Id = dropdownEntry.Id
            };
        }

        internal static CAD_DropdownEntry MapToPririLor(this BoxPropertyDropdownEntry dropdownEntry)
        {
            // Null maps to null in either direction, so callers can convert an absent selected
            // entry without a separate check.
            if (dropdownEntry == null)
                return null;

            return new CAD_DropdownEntry()
            {
                Key = dropdownEntry.Key,
                DisplayValue = dropdownEntry.DisplayValue,
                Details = dropdownEntry.Details,
                Id = dropdownEntry.Id
            };
        }
    }
}
