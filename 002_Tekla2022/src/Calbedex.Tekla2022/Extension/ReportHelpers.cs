/*
 * Helpers for comparing named numbers and building report text, plus fetching and normalising a
 * folder's item lists. Each append helper tests every candidate for a near-equal value and for an
 * equal name separately, so one candidate can add two lines. BuildUploadResult never returns null
 * lists: a failed fetch yields empty lists and a successful one is filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Models;

static class ReportHelpers
{
    public static void AppendMatchedValues(KeyValuePair<string, double> level, List<ServerEntry> entries, StringBuilder builder)
    {
        foreach (ServerEntry entry in entries)
        {
            // Entries without a timeout are skipped entirely, even when their name matches.
            if (!entry.GetTimeout().HasValue)
                continue;
            if (AreClose(level.Value, entry.GetTimeout().Value))
            {
                builder.AppendLine(CommandFactory.SimilarEntryValue(DropdownExtensions.FormatEntryLabel(level.Key, level.Value), DropdownExtensions.FormatEntryLabel(entry.Name, entry.GetTimeout().Value)).GetText());
            }

            // This test is independent of the value test above, so an entry that matches on both
            // adds two lines.
            if (level.Key == entry.Name)
            {
                builder.AppendLine(CommandFactory.SameEntryName(DropdownExtensions.FormatEntryLabel(level.Key, level.Value), DropdownExtensions.FormatEntryLabel(entry.Name, entry.GetTimeout().Value)).GetText());
            }
        }
    }

    public static void AppendKeyValueLines(KeyValuePair<string, double> level, List<KeyValuePair<string, double>> others, StringBuilder builder)
    {
        // If level itself is among the others, it matches itself on both tests.
        foreach (KeyValuePair<string, double> other in others)
        {
            if (AreClose(level.Value, other.Value))
            {
                builder.AppendLine(CommandFactory.SimilarPairValue(DropdownExtensions.FormatEntryLabel(level.Key, level.Value), DropdownExtensions.FormatEntryLabel(other.Key, other.Value)).GetText());
            }

            if (level.Key == other.Key)
            {
                builder.AppendLine(CommandFactory.SamePairName(DropdownExtensions.FormatEntryLabel(level.Key, level.Value), DropdownExtensions.FormatEntryLabel(other.Key, other.Value)).GetText());
            }
        }
    }

    public static bool AreClose(double first, double second)
    {
        // The difference is rounded to 5 decimals and must be strictly below 0.2. For example, 3.0
        // and 3.15 are close, but 3.0 and 3.2 are not, because the difference rounds to exactly
        // 0.2.
        return Math.Round(Math.Abs(first - second), 5) < 0.2;
    }

    public static bool AreEqualMatches(string firstName, double firstValue, string secondName, double secondValue)
    {
        // The difference is rounded to 3 decimals, so 1.0 and 1.0004 count as equal but 1.0 and
        // 1.0006 do not. Names are then compared with ordinal, case-sensitive ==.
        if (Math.Round(Math.Abs(firstValue - secondValue), 3) != 0d)
            return false;

        return firstName == secondName;
    }

    public static ItemLists BuildUploadResult(IProjectApi api, FileCollection files)
    {
        // These empty lists are what the caller gets if the fetch throws.
        var result = new ItemLists();
        result.SetSecondaryItems(new List<ElevationEntry>());
        result.SetPrimaryItems(new List<ServerEntry>());

        try
        {
            // Uses the native guid of the first model file, or null when the collection has none.
            string nativeGuid = files.Files.FirstOrDefault(x => x.IsModel())?.NativeFileGuid;

            ItemLists fetched = api.GetFolder(files.Folder.Id, nativeGuid);
            // Null lists are replaced before fetched becomes the result.
            fetched.SetSecondaryItems(fetched.GetSecondaryItems() ?? new List<ElevationEntry>());
            fetched.SetPrimaryItems(fetched.GetPrimaryItems() ?? new List<ServerEntry>());
            result = fetched;
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744378385), ex);
            return result;
        }

        // Drops null entries and entries without a timeout, so callers can read GetTimeout().Value
        // safely.
        result.SetPrimaryItems(result.GetPrimaryItems() == null
            ? new List<ServerEntry>()
            : result.GetPrimaryItems().Where(x => x != null && x.GetTimeout().HasValue).ToList());
        result.SetSecondaryItems(result.GetSecondaryItems() ?? new List<ElevationEntry>());

        return result;
    }

    public static string FindPropertyValue(PluginSettings4 settings, PluginWeb_File file)
    {
        // Returns null when the file lacks this property. Otherwise the selected dropdown entry's
        // id is matched against the settings items by Guid, giving null when no item matches.
        PluginWeb_Property property = file.GetPropertyIfExists((LongId)(-997L));
        if (property == null)
            return null;

        string selectedId = property.DropdownValue.SelectedEntry.Id;
        return settings.GetItems().Find(x => x.Guid == selectedId)?.Title;
    }
}
