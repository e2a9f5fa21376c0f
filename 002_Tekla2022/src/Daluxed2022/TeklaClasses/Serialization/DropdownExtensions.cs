using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Shared.Models;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CustomMetadataTemplateProperties = ExportIFC.CustomMetadataTemplateProperties;

/// <summary>
///     Helper class to create <see cref="BoxPropertyDropdown" />.
/// </summary>
internal static class DropdownExtensions
{
    /// <summary>
    ///     Adds an entry built from the given values to the dropdown.
    /// </summary>
    public static void AddEntry(this BoxPropertyDropdown itemsSource, string wallTypeGuid, string wallTypeName, string wallTypeProjectGuid, string wallTypeProjectName)
    {
        itemsSource.Entries.Add(CustomColumnFactory.CreateDropdownEntry(wallTypeGuid, wallTypeName, wallTypeProjectGuid, wallTypeProjectName));
    }

    /// <summary>
    ///     This method overload creates box dropdown off of a list of strings
    /// </summary>
    /// <param name="listWithStrings"> List of strings </param>
    /// <returns></returns>
    public static BoxPropertyDropdown CreateDropdownFromAbstractData(List<string> listWithStrings)
    {
        string relevantString;

        var entries = new List<BoxPropertyDropdownEntry>();
        foreach (var s in listWithStrings)
        {
            relevantString = s;
            entries.Add(
                CustomColumnFactory.CreateDropdownEntry(
                    relevantString.GetHashCode().ToString(),
                    relevantString,
                    null,
                    relevantString)
            );
        }

        var dropdown = new BoxPropertyDropdown();
        BoxPropertyDropdownExtensions.BindEntries(dropdown, entries);
        dropdown.SelectedEntry ??= entries.FirstOrDefault();
        return dropdown;
    }

    /// <summary>
    ///     This method overload create box dropdown off of a list of <see cref="Plugin_AbstractData" />
    /// </summary>
    /// <param name="pickableItems"> List of objects </param>
    /// <returns></returns>
    public static BoxPropertyDropdown CreateDropdownFromAbstractData<T>(List<T> pickableItems) where T : Plugin_AbstractData
    {
        T item;

        var entries = new List<BoxPropertyDropdownEntry>();
        if (pickableItems != null)
            foreach (var pickableItem in pickableItems)
            {
                item = pickableItem;
                entries.Add(
                    CustomColumnFactory.CreateDropdownEntry(
                        item.GetHashCode().ToString(),
                        item.Name,
                        null,
                        item.Guid)
                );
            }

        var dropdown = new BoxPropertyDropdown();
        BoxPropertyDropdownExtensions.BindEntries(dropdown, entries);
        dropdown.SelectedEntry ??= entries.FirstOrDefault();
        return dropdown;
    }

    /// <summary>
    ///     This method overload creates a box dropdown off of a list of
    ///     <see cref="GroupRecord" />
    /// </summary>
    /// <param name="list"> List of items loaded before hand </param>
    /// <returns></returns>
    public static BoxPropertyDropdown CreateDropdownFromNamedItems(List<GroupRecord> list)
    {
        GroupRecord item;

        var entries = new List<BoxPropertyDropdownEntry>();
        foreach (var pickableItem in list)
        {
            item = pickableItem;
            entries.Add(
                CustomColumnFactory.CreateDropdownEntry(
                    item.GetHashCode().ToString(),
                    item.Name,
                    null,
                    item.ngo())
            );
        }

        var dropdown = new BoxPropertyDropdown();
        BoxPropertyDropdownExtensions.BindEntries(dropdown, entries);
        dropdown.SelectedEntry = dropdown.SelectedEntry ?? entries.FirstOrDefault();
        return dropdown;
    }

    /// <summary>
    ///     This method overload creates a box dropdown off of a list of
    ///     <see cref="ServerEntry" />
    /// </summary>
    /// <param name="list"> List of entries loaded before hand </param>
    /// <returns></returns>
    public static BoxPropertyDropdown CreateDropdownFromMeasurements(List<ServerEntry> list)
    {
        ServerEntry item;

        var entries = new List<BoxPropertyDropdownEntry>();
        foreach (var pickableItem in list)
        {
            item = pickableItem;
            var itemNameComposition = FormatEntryLabel(item.Name, item.GetTimeout().Value);

            entries.Add(
                CustomColumnFactory.CreateDropdownEntry(
                    KeyFactory.rho(item.GetDescription()).ToString(),
                    itemNameComposition,
                    null,
                    item.GetDescription())
            ) ;
        }

        var dropdown = new BoxPropertyDropdown();
        BoxPropertyDropdownExtensions.BindEntries(dropdown, entries);
        dropdown.SelectedEntry = dropdown.SelectedEntry ?? entries.FirstOrDefault();
        return dropdown;
    }

    public static string FormatEntryLabel(string s, double n)
    {
        return s + CustomMetadataTemplateProperties.ClassificationSeparator + n.ToString("N1", CultureInfo.InvariantCulture) + CustomMetadataTemplateProperties.LengthUnit;
    }
}
