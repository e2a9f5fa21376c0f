using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Shared.Models;

internal static class BoxPropertyDropdownBuilder
{
    public static void AddEntry(this BoxPropertyDropdown boxPropertyDropdown, string id, string lbl, string discipline,
        string disciplineFolderGuid)
    {
        boxPropertyDropdown.Entries.Add(
            CustomColumnHelper.CreateDropdownEntry(id, lbl, discipline, disciplineFolderGuid));
    }

    public static BoxPropertyDropdown CreateFromStrings(List<string> dropdownEntryList)
    {
        var list = new List<BoxPropertyDropdownEntry>();
        foreach (string text in dropdownEntryList)
        {
            list.Add(CustomColumnHelper.CreateDropdownEntry(text.GetHashCode().ToString(), text, null, text));
        }
        var boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownExtensions.ApplyEntries(boxPropertyDropdown, list);
        BoxPropertyDropdown boxPropertyDropdown2 = boxPropertyDropdown;
        boxPropertyDropdown2.SelectedEntry =
            boxPropertyDropdown2.SelectedEntry ??
            list.FirstOrDefault<BoxPropertyDropdownEntry>();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown CreateFromStrings<T>(List<T> entities) where T : Plugin_AbstractData
    {
        var list = new List<BoxPropertyDropdownEntry>();
        if (entities != null)
        {
            foreach (T v in entities)
            {
                list.Add(CustomColumnHelper.CreateDropdownEntry(((object)v).GetHashCode().ToString(), v.Name, null,
                    v.Guid));
            }
        }

        var boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownExtensions.ApplyEntries(boxPropertyDropdown, list);
        BoxPropertyDropdown boxPropertyDropdown2 = boxPropertyDropdown;
        boxPropertyDropdown2.SelectedEntry =
            boxPropertyDropdown2.SelectedEntry ??
            list.FirstOrDefault<BoxPropertyDropdownEntry>();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown CreateFromNamedItems(List<Layer> layerList)
    {
        var list = new List<BoxPropertyDropdownEntry>();
        foreach (var item in layerList)
        {
            list.Add(CustomColumnHelper.CreateDropdownEntry(item.GetHashCode().ToString(), item.Name, null,
                item.Guid));
        }

        var boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownExtensions.ApplyEntries(boxPropertyDropdown, list);
        BoxPropertyDropdown boxPropertyDropdown2 = boxPropertyDropdown;
        boxPropertyDropdown2.SelectedEntry =
            boxPropertyDropdown2.SelectedEntry ??
            list.FirstOrDefault<BoxPropertyDropdownEntry>();
        return boxPropertyDropdown;
    }

    public static BoxPropertyDropdown CreateFromCountedItems(List<DrawingStyle> entities)
    {
        var list = new List<BoxPropertyDropdownEntry>();
        foreach (var item in entities)
        {
            string label = FormatWithUnit(item.Name, item.GetScale().Value);
            list.Add(CustomColumnHelper.CreateDropdownEntry(item.GetDescription().GetHashCode().ToString(), label,
                null, item.GetDescription()));
        }

        var boxPropertyDropdown = new BoxPropertyDropdown();
        DropdownExtensions.ApplyEntries(boxPropertyDropdown, list);
        BoxPropertyDropdown boxPropertyDropdown2 = boxPropertyDropdown;
        boxPropertyDropdown2.SelectedEntry =
            boxPropertyDropdown2.SelectedEntry ??
            list.FirstOrDefault<BoxPropertyDropdownEntry>();
        return boxPropertyDropdown;
    }

    public static string FormatWithUnit(string name, double code)
    {
        return name + ResourceStrings.LookupString(-337329382)
               + code.ToString(ResourceStrings.LookupString(-337329389), CultureInfo.InvariantCulture)
               + ResourceStrings.LookupString(-337329402);
    }
}
