/*
 * Compares one named model weight against profile weights or other named weights, appending a
 * message to a shared report for each near-equal value and each equal name. It also loads an
 * upload plan from the API for the catalog's first model file and reads the name of a file
 * property's selected dropdown entry. LoadUploadPlan never throws: on any error it logs and
 * returns an empty plan. Otherwise it replaces null lists with empty ones and drops profiles that
 * are null or lack a weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class UploadPlanner
{
    public static void AppendDifferenceReport(KeyValuePair<string, double> modelIdRow, List<ProfileData> profiles, StringBuilder reportErrors)
    {
        foreach (ProfileData profile in profiles)
        {
            // The value and name checks are independent, so a profile that matches on both adds
            // two lines, one from each message builder.
            if (ValuesMatch(modelIdRow.Value, profile.GetWeight().Value))
            {
                reportErrors.AppendLine(MessageFactory.FromKeyValue(PropertyDropdownFactory.FormatLabelWithValue(modelIdRow.Key, modelIdRow.Value), PropertyDropdownFactory.FormatLabelWithValue(profile.Name, profile.GetWeight().Value)).GetText());
            }
            if (modelIdRow.Key == profile.Name)
            {
                reportErrors.AppendLine(MessageFactory.FromKeyPair(PropertyDropdownFactory.FormatLabelWithValue(modelIdRow.Key, modelIdRow.Value), PropertyDropdownFactory.FormatLabelWithValue(profile.Name, profile.GetWeight().Value)).GetText());
            }
        }
    }

    public static void AppendPairReport(KeyValuePair<string, double> modelIdRow, List<KeyValuePair<string, double>> compareRows, StringBuilder reportErrors)
    {
        foreach (KeyValuePair<string, double> compareRow in compareRows)
        {
            if (ValuesMatch(modelIdRow.Value, compareRow.Value))
            {
                reportErrors.AppendLine(MessageFactory.FromNamedPair(PropertyDropdownFactory.FormatLabelWithValue(modelIdRow.Key, modelIdRow.Value), PropertyDropdownFactory.FormatLabelWithValue(compareRow.Key, compareRow.Value)).GetText());
            }
            if (modelIdRow.Key == compareRow.Key)
            {
                reportErrors.AppendLine(MessageFactory.FromLabelPair(PropertyDropdownFactory.FormatLabelWithValue(modelIdRow.Key, modelIdRow.Value), PropertyDropdownFactory.FormatLabelWithValue(compareRow.Key, compareRow.Value)).GetText());
            }
        }
    }

    public static bool ValuesMatch(double teklaModelId, double compareModelId)
    {
        // Rounds the absolute difference to five decimals before comparing it with 0.2: 10.0
        // against 10.15 gives 0.15, a match, while 10.0 against 10.2 gives 0.2, no match.
        return Math.Round(Math.Abs(teklaModelId - compareModelId), 5) < 0.2;
    }

    public static bool KeysAndValuesMatch(string teklaVal, double modelIdRowValue, string key, double modelIdRowValue2)
    {
        // The two values count as equal only if their difference rounds to zero at three decimals;
        // 1.0 against 1.002 gives 0.002 and fails before the names are compared.
        if (Math.Round(Math.Abs(modelIdRowValue - modelIdRowValue2), 3) != 0d)
        {
            return false;
        }

        return teklaVal == key;
    }

    public static UploadPlan LoadUploadPlan(ICalbedexApiService api, FileCatalog catalog)
    {
        UploadPlan emptyPlan = new UploadPlan();
        emptyPlan.SetFolders(new List<Measurement>());
        emptyPlan.SetFiles(new List<ProfileData>());
        UploadPlan result = emptyPlan;
        try
        {
            // Null when the catalog has no model file, and that null GUID is still passed to the
            // API.
            string nativeFileGuid = catalog.Files.FirstOrDefault(file => file.IsModel())?.NativeFileGuid;
            UploadPlan loadedPlan = api.GetFileContent(catalog.Site.Id, nativeFileGuid);
            // A null list from the API becomes empty here, and a null plan throws into the catch
            // below.
            loadedPlan.SetFolders(loadedPlan.GetFolders() ?? new List<Measurement>());
            loadedPlan.SetFiles(loadedPlan.GetFiles() ?? new List<ProfileData>());
            result = loadedPlan;
        }
        catch (Exception ex)
        {
            Logger.Error(StringTable.GetString(-260668963), ex);
            // The result is still the empty plan built above, because it is replaced only after
            // every step in the try has succeeded.
            return result;
        }

        // Keeps only non-null profiles that have a weight, so readers of GetWeight().Value on
        // these profiles find a value.
        result.SetFiles(result.GetFiles() == null ? new List<ProfileData>() : result.GetFiles().Where(profile => profile != null && profile.GetWeight().HasValue).ToList());
        result.SetFolders(result.GetFolders() ?? new List<Measurement>());
        return result;
    }

    public static string FindPropertyEntryName(RequestContext context, PluginWeb_File file)
    {
        // Looks up the property with the fixed id -997; a file without it yields null.
        PluginWeb_Property property = file.GetPropertyIfExists((LongId)(-997L));
        if (property == null)
        {
            return null;
        }

        string targetGuid = property.DropdownValue.SelectedEntry.Id;
        // Returns the name of the first context GUID entry whose Guid equals the selected dropdown
        // entry id, or null if none matches.
        return context.GetGuidEntries().Find(entry => entry.Guid == targetGuid)?.Name;
    }
}
