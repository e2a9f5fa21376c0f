/*
 * Maps Tekla levels to Calbedex levels for upload. ListLevelMapping wraps each Tekla level and
 * gives it a dropdown of Calbedex levels. BuildReport then walks the user's choices and collects
 * conflict messages. ProcessFile and ApplyLevelSetting resolve the level behind a view or drawing
 * file, match it to a Calbedex level by elevation, or else create and cache a new level entry. The
 * cache is a static dictionary keyed by level description and shared by every instance;
 * RegisterLevels clears it, so any level cached earlier by ApplyLevelSetting is dropped.
 */
using System.Linq;

using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class LevelMapper : ILevelMapper
{

    /// <summary>
    /// Contains different levels with elevations
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, ServerEntry>
        calbedexLevels = new System.Collections.Generic.Dictionary<string, ServerEntry>();

    /// <summary>
    /// Hands out the single static dictionary itself, so changes made through it are seen by every
    /// caller.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, ServerEntry> GetCalbedexLevels()
    {
        return calbedexLevels;
    }


    /// <summary>
    /// Maps the levels in Tekla and Calbedex
    /// </summary>
    /// <param name="teklaLevels"> Tekla Levels</param>
    /// <param name="calbedexLevelsList"> Calbedex levels that are fetched from the project </param>
    /// <returns> Model with Tekla Level and matching Calbedex level </returns>
    public System.Collections.Generic.List<PluginWeb_LevelMapping> ListLevelMapping(System.Collections.Generic.List<UploadModel> teklaLevels, System.Collections.Generic.List<ServerEntry> calbedexLevelsList)
    {
        // Map the Tekla levels to model.
        var levelMapping =
            teklaLevels.Select(intowner => new PluginWeb_LevelMapping(intowner))
                .ToList();


        // Each mapping gets its own dropdown, built fresh from the same Calbedex list, so editing
        // one selection does not touch the others.
        foreach (var teklaLevelMapping in levelMapping)
        {
            SetLevelMapping(teklaLevelMapping, calbedexLevelsList);
        }

        return levelMapping;
    }


    /// <summary>
    /// Sets the level mappings
    /// </summary>
    /// <param name="teklaLevel"></param>
    /// <param name="calbedexLevelsList"></param>
    private static void SetLevelMapping(PluginWeb_LevelMapping teklaLevel, System.Collections.Generic.List<ServerEntry> calbedexLevelsList)
    {
        try
        {
            if (teklaLevel == null)
            {
                return;
            }

            // Create dropdownlist for the Tekla Level to Map a Calbedex Level to.
            var dropdownCalbedexLevel = DropdownExtensions.CreateDropdownFromMeasurements(calbedexLevelsList);

            // Only levels that were not mapped initially get the extra choices; initially mapped
            // levels offer just the Calbedex levels.
            if (!teklaLevel.IsMappedInitially)
            {
                // Add the "new level" and "keep level" entries in front of the Calbedex levels
                dropdownCalbedexLevel.Entries.Insert(0, LevelMappingImporter.CreateKeepLevelEntry());
                // Inserting at index 0 after the keep entry puts the new entry first, giving the
                // order: new, keep, then the Calbedex levels.
                dropdownCalbedexLevel.Entries.Insert(0, LevelMappingImporter.CreateNewLevelEntry());
                // Picks the default choice: a level chosen for export defaults to creating a new
                // level, and any other level defaults to keeping its level.
                dropdownCalbedexLevel.SelectedEntry = teklaLevel.IsChosenForExport ? LevelMappingImporter.CreateNewLevelEntry() : LevelMappingImporter.CreateKeepLevelEntry();

                // The proposed new name is taken from the currently selected Calbedex level and
                // stays null when there is none.
                teklaLevel.NewLevelName = teklaLevel.SelectedCalbedexLevel?.Name;
            }

            // An entry whose Id equals the selected Calbedex level's description overrides the
            // default; when no entry matches, the selection already on the dropdown is kept.
            dropdownCalbedexLevel.SelectedEntry = dropdownCalbedexLevel.Entries.Find(e => e.Id == teklaLevel.SelectedCalbedexLevel?.GetDescription()) ?? dropdownCalbedexLevel.SelectedEntry;
            teklaLevel.CalbedexLevels = dropdownCalbedexLevel;

        }
        catch (System.Exception ex)
        {
            // The exception is logged and not rethrown, so ListLevelMapping still handles the
            // remaining levels; this level is then left without a dropdown.
            Logger.LogFatal(string.Format(StringPool.GetString(744377569),
                teklaLevel?.Name, teklaLevel?.Elevation, teklaLevel?.SelectedCalbedexLevel?.Name), ex);
        }
    }



    /// <summary>
    /// Checks the used Level elevations in Tekla Model.
    /// </summary>
    /// <param name="filteredList">A list depicting the Tekla Levels and User's mapping choice</param>
    /// <param name="calbedexLevelsList">Calbedex Levels used in Project</param>
    /// <param name="calbedexSelectedExportLevels">Names and Elevations of selected Tekla Levels that will have their elevation values compared
    /// with the chosen Calbedex level</param>
    public System.Text.StringBuilder BuildReport(System.Collections.Generic.List<PluginWeb_LevelMapping> filteredList, System.Collections.Generic.List<ServerEntry> calbedexLevelsList, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, double>> calbedexSelectedExportLevels)
    {
        var teklaLevelErrorMsg = new System.Text.StringBuilder();

        // Levels left on the keep choice are skipped entirely and never reported.
        var mappedLevels = filteredList.Where(m => m.CalbedexLevels.SelectedEntry.Key != LevelMappingImporter.CreateKeepLevelEntry().Key);

        foreach (var mappedLevel in mappedLevels)
        {
            // A new level is checked against the existing Calbedex levels and against the levels
            // already queued for export. It is only then added to the queue, so it is never
            // compared with itself, but later new levels are compared with it. The caller's list
            // is changed in place.
            if (mappedLevel.CalbedexLevels.SelectedEntry.Key == LevelMappingImporter.CreateNewLevelEntry().Key)
            {
                var intSelect = new System.Collections.Generic.KeyValuePair<string, double>(mappedLevel.NewLevelName, mappedLevel.Elevation);
                ReportHelpers.AppendMatchedValues(intSelect, calbedexLevelsList, teklaLevelErrorMsg);
                ReportHelpers.AppendKeyValueLines(intSelect, calbedexSelectedExportLevels, teklaLevelErrorMsg);

                calbedexSelectedExportLevels.Add(new System.Collections.Generic.KeyValuePair<string, double>(mappedLevel.NewLevelName, mappedLevel.Elevation));
            }

            else if (!calbedexLevelsList.Exists(d => d.GetDescription() == mappedLevel.CalbedexLevels.SelectedEntry.Id))
            {
                // The chosen existing level is no longer among the project's Calbedex levels, so a
                // message built from its display value is added.
                teklaLevelErrorMsg.AppendLine(
                    CommandFactory.CreateFromName(mappedLevel.CalbedexLevels.SelectedEntry.DisplayValue)
                        .GetMessage());
            }
        }
        return teklaLevelErrorMsg;
    }



    public static void ProcessFile(DataClient dataClient, DocumentBase document, PluginWeb_File calbedexFile, System.Collections.Generic.List<ServerEntry> calbedexLevels, System.Collections.Generic.List<ElevationEntry> elevations, System.Collections.Generic.List<UploadModel> teklaModelLevelData)
    {
        var fileSettings = dataClient.GetFileSettings(calbedexFile.NativeFileGuid);

        switch (calbedexFile.FileAssetType)
        {
            case ResourceKind.View:
                // A view maps to the first level whose tags contain the file settings Guid; the
                // null-conditionals skip null levels and levels with no tags.
                var viewLevel = teklaModelLevelData.Find(m => m?.Tags?.Exists(tag => tag == fileSettings.Guid) == true);
                ApplyLevelSetting(document, viewLevel, calbedexLevels, elevations);
                StoreElementLevel(document.Levels, viewLevel);
                break;

            case ResourceKind.Drawing:
                // A drawing can cover several levels: each item whose Title equals a level Guid is
                // applied and stored separately. Other file kinds do nothing.
                foreach (var calbedexDrawing in fileSettings.GetItems())
                {
                    var levelMapping = teklaModelLevelData.Find(m => m.Guid == calbedexDrawing.Title);
                    ApplyLevelSetting(document, levelMapping, calbedexLevels, elevations);
                    StoreElementLevel(document.Levels, levelMapping);
                }
                break;
        }

    }



    private static void ApplyLevelSetting(DocumentBase document, UploadModel mappedTeklaLevel, System.Collections.Generic.List<ServerEntry> calbedexLevels, System.Collections.Generic.List<ElevationEntry> elevations)
    {
        // Tekla level didn't exist or is already described
        if (mappedTeklaLevel == null || mappedTeklaLevel.ParsedDescription != null) { return; }

        var mappedCalbedexLevel = GetCalbedexLevelByElevation(mappedTeklaLevel, calbedexLevels, elevations);
        mappedTeklaLevel.SetDescription(mappedCalbedexLevel?.GetDescription());

        // A matching Calbedex level was found
        if (mappedTeklaLevel.GetDescription() != null)
        {
            // A matching Calbedex level was found, so the level is marked published and no new
            // entry is made.
            mappedTeklaLevel.SetPublished(true);
            return;
        }

        mappedTeklaLevel.SetPublished(false);

        // Check if level already exists
        if (document.GetLevelGuids().Contains(mappedTeklaLevel.Guid))
        {
            // The document already knows this level Guid, so the level is marked pending instead
            // of being newly included.
            mappedTeklaLevel.SetPending(true);
        }
        else
        {
            mappedTeklaLevel.SetPending(false);
            mappedTeklaLevel.SetIncluded(true);
        }

        // Create a new level entry for the Tekla level and cache it
        var newLevel = new ServerEntry { Name = mappedTeklaLevel.Name };
        // The Tekla scale is stored in the timeout field, the same field
        // GetCalbedexLevelByElevation compares against the elevation on later lookups.
        newLevel.SetTimeout(mappedTeklaLevel.GetScale());
        newLevel.SetDescription(mappedTeklaLevel.Guid);
        newLevel.SetPath(null);
        newLevel.SetHost(null);
        newLevel.SetOwner(AuthOptions.Internal);

        // The new entry is cached and its description is written back to the Tekla level, so later
        // calls return early at the description check.
        SetCachedLevel(newLevel.GetDescription(), newLevel);
        mappedTeklaLevel.SetDescription(newLevel.GetDescription());
        mappedTeklaLevel.SetPublished(false);
    }

    /// <summary>
    /// Finds the Calbedex level closest in elevation to the Tekla level.
    /// </summary>
    private static ServerEntry GetCalbedexLevelByElevation(UploadModel teklaModelLevelData, System.Collections.Generic.List<ServerEntry> calbedexLevels, System.Collections.Generic.List<ElevationEntry> elevations)
    {
        string closestLevelId = string.Empty;
        // Only elevation entries within 0.01 count. The buffer shrinks to each hit, so a later
        // entry must be strictly closer to win. For example, with a scale of 3.000, an entry at
        // 3.008 sets the buffer to 0.008, and a later one at 2.995 (difference 0.005) replaces it.
        double elevationBuffer = 0.01;

        foreach (var elevationEntry in elevations)
        {
            if (System.Math.Abs(elevationEntry.GetElevation() - teklaModelLevelData.GetScale()) < elevationBuffer)
            {
                elevationBuffer = System.Math.Abs(elevationEntry.GetElevation() - teklaModelLevelData.GetScale());
                closestLevelId = elevationEntry.GetLabel();
            }
        }

        // This is the fallback tolerance, checked only on levels that have a timeout value.
        double setElevationBuffer = 0.2;
        double elevation = teklaModelLevelData.GetScale();

        ServerEntry selectedCalbedexLevel = null;
        foreach (var level in calbedexLevels)
        {
            // Take the level whose description matches the closest elevation entry
            if (closestLevelId == level.GetDescription())
            {
                selectedCalbedexLevel = level;
                break;
            }

            // If the difference is smaller than before set the next candidate.
            if (level.GetTimeout().HasValue)
            {
                // The same shrinking-buffer rule as above applies, with a 0.2 tolerance. If
                // nothing matches either way, null is returned.
                if (System.Math.Abs(level.GetTimeout().Value - elevation) < setElevationBuffer)
                {
                    setElevationBuffer = System.Math.Abs(level.GetTimeout().Value - elevation);
                    selectedCalbedexLevel = level;
                }
            }
        }
        return selectedCalbedexLevel;
    }



    /// <summary>
    /// Uses the same lookup as ProcessFile, except that for drawings the target Guid comes from
    /// ReportHelpers.FindPropertyValue. Any other file kind returns null.
    /// </summary>
    public static UploadModel FindLevelForFile(DataClient dataClient, PluginWeb_File file, System.Collections.Generic.List<UploadModel> calbedexLevels)
    {
        var fileSettings = dataClient.GetFileSettings(file.NativeFileGuid);

        if (file.FileAssetType == ResourceKind.View)
        {
            return calbedexLevels.Find(m => m?.Tags?.Exists(tag => tag == fileSettings.Guid) == true);
        }

        if (file.FileAssetType == ResourceKind.Drawing)
        {
            string targetGuid = ReportHelpers.FindPropertyValue(fileSettings, file);
            return calbedexLevels.Find(m => m.Guid == targetGuid);
        }

        return null;
    }


    protected internal static void RegisterLevels(System.Collections.Generic.List<ServerEntry> levels)
    {
        // Clearing first means the cache holds only the levels passed in this call.
        GetCalbedexLevels().Clear();

        // Create hash for levels and level data
        levels.ForEach(mmt =>
        {
            // Levels with no description cannot be keyed and are skipped. When descriptions
            // repeat, the later level overwrites the earlier one.
            if (!string.IsNullOrEmpty(mmt.GetDescription()))
            {
                GetCalbedexLevels()[mmt.GetDescription()] = mmt;
            }
        });
    }


    protected internal static ServerEntry GetCachedLevel(string teklaLevelGuid)
    {
        // Returns early, since Dictionary.TryGetValue throws on a null key.
        if (string.IsNullOrEmpty(teklaLevelGuid))
        {
            return null;
        }

        System.Collections.Generic.Dictionary<string, ServerEntry> hash = GetCalbedexLevels();
        string key = teklaLevelGuid;
        ServerEntry value;

        // When the key is absent, the out value stays null, so callers get null.
        hash.TryGetValue(key, out value);
        return value;
    }


    protected internal static void SetCachedLevel(string teklaLevelGuid, ServerEntry teklaLevelModelData)
    {
        // Overwrites any existing entry with the same key; a null key would make the dictionary
        // throw.
        GetCalbedexLevels()[teklaLevelGuid] = teklaLevelModelData;
    }
}
