/*
 * Builds BoxPropertyDropdown controls from lists of strings, data objects, named items and
 * profiles. Each builder maps every element to an entry with a key, display text, no tooltip and
 * an id. It then hands the list to DropdownPopulator.SetEntries and selects the first entry unless
 * a selection already exists. AddEntry appends one entry to an existing dropdown, and
 * FormatLabelWithValue builds profile labels.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Shared.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal static class PropertyDropdownFactory
{
    public static void AddEntry(this BoxPropertyDropdown boxPropertyDropdown, string key, string value, string tip, string id)
    {
        boxPropertyDropdown.Entries.Add(DropdownEntryFactory.Create(key, value, tip, id));
    }

    public static BoxPropertyDropdown BuildFromItems(List<String> list)
    {

        List<BoxPropertyDropdownEntry> boxPropertyEntries = new List<BoxPropertyDropdownEntry>();
        string value;
        foreach (var listValue in list)
        {
            value = listValue;
            // The key is the string's hash code, which is not guaranteed unique, so equal or
            // colliding strings share a key. A null list throws here, unlike in the generic
            // overload.
            boxPropertyEntries.Add(DropdownEntryFactory.Create(value.GetHashCode().ToString(), value, null, value));
        }

        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownPopulator.SetEntries(boxPropertyDropdown, boxPropertyEntries);

        // Keeps any selection that SetEntries made, otherwise takes the first entry; an empty list
        // leaves the selection null.
        boxPropertyDropdown.SelectedEntry = boxPropertyDropdown.SelectedEntry ?? boxPropertyEntries.FirstOrDefault();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown BuildFromItems<T>(List<T> list) where T : Plugin_AbstractData
    {
        T element;
        List<BoxPropertyDropdownEntry> boxPropertyEntries = new List<BoxPropertyDropdownEntry>();
        // A null list yields an empty dropdown with no selection.
        if (list != null)
        {
            foreach (var listValue in list)
            {
                element = listValue;
                boxPropertyEntries.Add(DropdownEntryFactory.Create(element.GetHashCode().ToString(), element.Name, null, element.Guid));
            }
        }
        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownPopulator.SetEntries(boxPropertyDropdown, boxPropertyEntries);

        boxPropertyDropdown.SelectedEntry = boxPropertyDropdown.SelectedEntry ?? boxPropertyEntries.FirstOrDefault();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown BuildFromNamedItems(List<NamedItem> list)
    {
        NamedItem item;
        List<BoxPropertyDropdownEntry> boxPropertyEntries = new List<BoxPropertyDropdownEntry>();
        foreach (var listValue in list)
        {
            item = listValue;
            // Keyed by the item's hash code, with the id taken from GetId.
            boxPropertyEntries.Add(DropdownEntryFactory.Create(item.GetHashCode().ToString(),
                item.Name, null, item.GetId()));
        }

        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownPopulator.SetEntries(boxPropertyDropdown, boxPropertyEntries);

        boxPropertyDropdown.SelectedEntry = boxPropertyDropdown.SelectedEntry ?? boxPropertyEntries.FirstOrDefault();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown BuildFromMeasuredItems(List<ProfileData> list)
    {
        ProfileData profile;
        List<BoxPropertyDropdownEntry> boxPropertyEntries = new List<BoxPropertyDropdownEntry>();
        foreach (var listValue in list)
        {
            profile = listValue;
            // Here the key is the description converted by NumberFormatter, and the label adds the
            // profile weight to the name.
            string label = FormatLabelWithValue(profile.Name, profile.GetWeight().Value);
            boxPropertyEntries.Add(DropdownEntryFactory.Create(NumberFormatter.ToNumber(profile.GetDescription()).ToString(),
                label, null, profile.GetDescription()));
        }

        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownPopulator.SetEntries(boxPropertyDropdown, boxPropertyEntries);

        boxPropertyDropdown.SelectedEntry = boxPropertyDropdown.SelectedEntry ?? boxPropertyEntries.FirstOrDefault();

        return boxPropertyDropdown;
    }

    public static string FormatLabelWithValue(String name, double value)
    {
        // The invariant culture keeps the number's formatting the same whatever the user's locale;
        // the format string and surrounding text come from StringTable.
        return name + StringTable.Get(-260646412) +
               value.ToString(StringTable.Get(-260646403), CultureInfo.InvariantCulture) +
               StringTable.Get(-260646424);
    }
}
