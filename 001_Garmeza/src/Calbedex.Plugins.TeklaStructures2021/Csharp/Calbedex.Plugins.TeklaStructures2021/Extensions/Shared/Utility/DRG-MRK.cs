/*
 * Maps view and drawing objects to levels, and builds the dropdowns and text reports for those
 * mappings. CreateMappings fills a dropdown on each mapping, and BuildLevelReport then reads each
 * dropdown's selected entry, so the report needs mappings that went through CreateMappings.
 * MapDrawingLevels finds the objects for a file's section and gives each one a level. That level
 * comes from FindClosestLevel, or else is a new level built from the object itself. The result is
 * stored in the upload settings. Levels live in one static dictionary keyed by description:
 * RegisterLevels replaces its contents, and ApplyLevel adds to it through SetLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;

#pragma warning disable CS1573, SA1615, SA1611, SA1616, SA1618
internal sealed partial class LevelMapper : ILevelMapper
{
    /// <summary>
    /// This is static, so every instance shares it, and entries added by ApplyLevel stay until the
    /// next RegisterLevels call.
    /// </summary>
    private static readonly Dictionary<string, DrawingStyle> LevelsByDescription = new Dictionary<string, DrawingStyle>();

    private static Dictionary<string, DrawingStyle> GetLevelsByDescription()
    {
        return LevelsByDescription;
    }

    /// <summary>
    /// Returns one mapping per object, in input order. A failure while building one mapping's
    /// dropdown is only logged and does not stop the others.
    /// </summary>
    public List<PluginWeb_LevelMapping> CreateMappings(List<ObjectCopy> levels, List<DrawingStyle> levelsInfo)
    {
        // create mappings
        var newMapping = levels.Select(l => new PluginWeb_LevelMapping(l)).ToList();

        foreach (var level in newMapping)
        {
            FillCalbedexLevelCollection(level, levelsInfo);
        }

        return newMapping;
    }

    private static void FillCalbedexLevelCollection(PluginWeb_LevelMapping levelMapping, List<DrawingStyle> levelsInfo)
    {
        BoxPropertyDropdown calbedexLevels = default;

        try
        {
            if (levelMapping == null)
            {
                return;
            }

            calbedexLevels = BoxPropertyDropdownBuilder.CreateFromCountedItems(levelsInfo);

            // Both extra entries go in at index 0, so the existing-level entry ends up first and
            // the new-level entry second, above the levels from levelsInfo.
            if (!levelMapping.IsMappedInitially)
            {
                calbedexLevels.Entries.Insert(0, LevelMappingSync.CreateNewLevelEntry());
                calbedexLevels.Entries.Insert(0, LevelMappingSync.CreateExistingLevelEntry());

                // This is only the default: an entry matched below replaces it.
                calbedexLevels.SelectedEntry = levelMapping.IsChosenForExport ? LevelMappingSync.CreateExistingLevelEntry() : LevelMappingSync.CreateNewLevelEntry();
                levelMapping.NewLevelName = levelMapping.SelectedCalbedexLevel?.Name;
            }

            // An entry whose Id equals the selected level's description wins. With no match, or no
            // selected level, the earlier selection stays.
            calbedexLevels.SelectedEntry = calbedexLevels.Entries.Find(e => e.Id == levelMapping.SelectedCalbedexLevel?.GetDescription()) ?? calbedexLevels.SelectedEntry;

            // Finally add dropdown to levelMapping
            levelMapping.CalbedexLevels = calbedexLevels;
        }
        catch (Exception e)
        {
            // On any error the mapping keeps no dropdown from this call.
            Logger.LogError($"Error in filling Dropdown values for {levelMapping?.Name}/{levelMapping?.Elevation}/{levelMapping?.SelectedCalbedexLevel?.Name}.", e);
        }
    }

    /// <summary>
    /// Mappings on the new-level entry are skipped. missingNewLevelAppToPairs belongs to the caller
    /// and grows by one pair for each mapping on the existing-level entry.
    /// </summary>
    public StringBuilder BuildLevelReport(List<PluginWeb_LevelMapping> levelMappings, List<DrawingStyle> levelsInfo, List<KeyValuePair<string, double>> missingNewLevelAppToPairs)
    {
        StringBuilder listOfLevelsNotPickedAndUnmapped = new StringBuilder();

        foreach (var levelMapping in levelMappings.Where(m => m.CalbedexLevels.SelectedEntry.Key != LevelMappingSync.CreateNewLevelEntry().Key))
        {
            if (levelMapping.CalbedexLevels.SelectedEntry.Key == LevelMappingSync.CreateExistingLevelEntry().Key)
            {
                var missingNewLevelAppToPair = new KeyValuePair<string, double>(levelMapping.NewLevelName, levelMapping.Elevation);

                // Both reports run before the pair is added, so AppendPairReports compares it only
                // with pairs from earlier mappings and never with itself.
                ComparisonReports.AppendMatchingReports(missingNewLevelAppToPair, levelsInfo, listOfLevelsNotPickedAndUnmapped);
                ComparisonReports.AppendPairReports(missingNewLevelAppToPair, missingNewLevelAppToPairs, listOfLevelsNotPickedAndUnmapped);

                missingNewLevelAppToPairs.Add(new KeyValuePair<string, double>(levelMapping.NewLevelName, levelMapping.Elevation));
            }
            else if (!levelsInfo.Exists(l => l.GetDescription() == levelMapping.CalbedexLevels.SelectedEntry.Id))
            {
                // Any other selection whose Id matches no level description in levelsInfo is
                // listed by its display text.
                listOfLevelsNotPickedAndUnmapped.AppendLine(MessageCatalog.FromLabel(levelMapping.CalbedexLevels.SelectedEntry.DisplayValue).ToPlainText());
            }
        }

        return listOfLevelsNotPickedAndUnmapped;
    }

    /// <summary>
    /// A view file handles the one object tagged with the section's guid. A drawing file handles
    /// every section item, matching the item's Title to an object's Guid. Other asset types change
    /// nothing.
    /// </summary>
    public static void MapDrawingLevels(ImportResult importResult, UploadSettings settings, PluginWeb_File file, List<DrawingStyle> levels, List<Measurement> measurements, List<ObjectCopy> objects)
    {
        var section = importResult.FindDocumentByGuid(file.NativeFileGuid);
        var assetType = file.FileAssetType;

        if (assetType == ViewKind.View)
        {
            var viewObject = objects.Find(o => o?.Tags?.Exists(t => t == section.Guid) ?? false);
            ApplyLevel(settings, viewObject, levels, measurements);
            UpdateSettingEntries(settings.SettingEntries, viewObject);
        }
        else if (assetType == ViewKind.Drawing)
        {
            foreach (var item in section.GetItems())
            {
                var drawingObject = objects.Find(o => o.Guid == item.Title);
                ApplyLevel(settings, drawingObject, levels, measurements);
                UpdateSettingEntries(settings.SettingEntries, drawingObject);
            }
        }
    }

    private static void ApplyLevel(UploadSettings settings, ObjectCopy objectCopy, List<DrawingStyle> levels, List<Measurement> measurements)
    {
        // Objects that already have a Path keep their current state.
        if (objectCopy == null || objectCopy.Path != null)
        {
            return;
        }

        objectCopy.SetTitle(FindClosestLevel(objectCopy, levels, measurements)?.GetDescription());

        if (objectCopy.GetTitle() != null)
        {
            objectCopy.SetIsLocked(true);
            return;
        }

        objectCopy.SetIsLocked(false);

        // When no level matched, objects among the selected items become read-only, and all other
        // objects become editable but hidden.
        if (settings.CloneSelectedItems().Contains(objectCopy.Guid))
        {
            objectCopy.SetIsReadOnly(true);
        }
        else
        {
            objectCopy.SetIsReadOnly(false);
            objectCopy.SetIsHidden(true);
        }

        // The fallback level takes the object's name and scale and uses its Guid as description.
        // An object with Guid g therefore ends up titled g and registered under g.
        var newLevel = new DrawingStyle { Name = objectCopy.Name };
        newLevel.SetScale(objectCopy.GetScale());
        newLevel.SetDescription(objectCopy.Guid);
        newLevel.SetCode(null);
        newLevel.SetLabel(null);
        newLevel.SetLayer(Layer2.New);

        SetLevel(newLevel.GetDescription(), newLevel);
        objectCopy.SetTitle(newLevel.GetDescription());
        objectCopy.SetIsLocked(false);
    }

    /// <summary>
    /// Views use the same tag lookup as MapDrawingLevels. A drawing returns only the object whose
    /// Guid matches FindMatchingGuidName, and other asset types return null.
    /// </summary>
    public static ObjectCopy FindDrawingFor(ImportResult importResult, PluginWeb_File file, List<ObjectCopy> objects)
    {
        var section = importResult.FindDocumentByGuid(file.NativeFileGuid);
        var assetType = file.FileAssetType;

        if (assetType == ViewKind.View)
        {
            return objects.Find(o => o?.Tags?.Exists(t => t == section.Guid) ?? false);
        }

        if (assetType == ViewKind.Drawing)
        {
            var guid = ComparisonReports.FindMatchingGuidName(section, file);
            return objects.Find(o => o.Guid == guid);
        }

        return null;
    }

    /// <summary>
    /// The first pass finds the measurement whose value is closest to the object's scale, strictly
    /// within 0.01, and keeps its unit. The second pass returns at once the first level whose
    /// description equals that unit. Until that happens, it keeps the level whose scale is closest,
    /// strictly within 0.2. Example: with scale 50, measurements 50.005 (A) and 49.998 (B) pick B.
    /// If no level is described B, levels with scales 50.15 and 49.95 give 49.95.
    /// </summary>
    private static DrawingStyle FindClosestLevel(ObjectCopy objectCopy, List<DrawingStyle> levels, List<Measurement> measurements)
    {
        string matchedUnit = string.Empty;
        double smallestDifference = 0.01;

        foreach (var measurement in measurements)
        {
            if (Math.Abs(measurement.GetValue() - objectCopy.GetScale()) < smallestDifference)
            {
                smallestDifference = Math.Abs(measurement.GetValue() - objectCopy.GetScale());
                matchedUnit = measurement.GetUnit();
            }
        }

        double closestDistance = 0.2;
        double scale = objectCopy.GetScale();
        DrawingStyle closestLevel = null;

        foreach (var level in levels)
        {
            if (matchedUnit == level.GetDescription())
            {
                closestLevel = level;
                break;
            }

            // Levels without a scale can only be chosen by the description match above.
            if (level.GetScale().HasValue && Math.Abs(level.GetScale().Value - scale) < closestDistance)
            {
                closestDistance = Math.Abs(level.GetScale().Value - scale);
                closestLevel = level;
            }
        }

        return closestLevel;
    }

    /// <summary>
    /// Keeps the level object of an exported view or drawing in the upload settings, under its guid.
    /// </summary>
    private static void UpdateSettingEntries(Dictionary<string, ObjectCopy> settingEntries, ObjectCopy objectCopy)
    {
        // An existing entry with the same Guid is replaced.
        if (objectCopy == null || string.IsNullOrEmpty(objectCopy.Guid))
        {
            return;
        }

        settingEntries[objectCopy.Guid] = objectCopy;
    }

    /// <summary>
    /// Skips levels with an empty description. When two levels share a description, the later one
    /// wins.
    /// </summary>
    protected internal static void RegisterLevels(List<DrawingStyle> levels)
    {
        GetLevelsByDescription().Clear();

        levels.ForEach(level =>
        {
            if (!string.IsNullOrEmpty(level.GetDescription()))
            {
                GetLevelsByDescription()[level.GetDescription()] = level;
            }
        });
    }

    protected internal static DrawingStyle GetLevel(string description)
    {
        if (string.IsNullOrEmpty(description))
        {
            return null;
        }

        GetLevelsByDescription().TryGetValue(description, out var level);
        return level;
    }

    /// <summary>
    /// Unlike RegisterLevels, this stores any description, empty included.
    /// </summary>
    protected internal static void SetLevel(string description, DrawingStyle level)
    {
        GetLevelsByDescription()[description] = level;
    }
}

#pragma warning restore CS1573, SA1615, SA1611, SA1616, SA1618
