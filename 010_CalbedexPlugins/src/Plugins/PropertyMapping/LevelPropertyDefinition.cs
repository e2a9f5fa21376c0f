/*
 * Fills a text Level property on drawings and views by matching each asset's elevation against the
 * building's project levels. AssignLevels loads the level mapping. It resolves each upload to a
 * PartedAsset: drawings through the selected ActiveView viewport, views through ViewGuid. It then
 * stores the best level on that asset and writes formatted text, a default option or an unmatched
 * hint. When the ActiveView property responds, ApplyViewPortName turns the chosen viewport into a
 * guid and hands it to TryApplyResponse. TrySetValue interprets that guid and reuses the BestFit,
 * InSettings and ElevationIsValid values that AssignLevels stored on the shared PartedAsset.
 * AssignLevels must therefore have run for that asset first.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Level plugin sets the level of the active view of a drawing or of a view
/// </summary>
internal sealed class LevelPropertyDefinition : CustomPropertyBase
{
    /// <summary>
    /// A GUID generated once per process and shared by all instances. It marks the default dropdown
    /// entry, so TrySetValue can recognise it apart from real asset guids.
    /// </summary>
    private static readonly string DefaultEntryGuid = System.Guid.NewGuid().ToString();

    private readonly string _pluginName;

    public LevelPropertyDefinition()
    {
        // The constructor also fills DefaultOption and ElevationCannotBeMatched, which are
        // declared near the end of the class and used by AssignLevels and TrySetValue.
        _pluginName = ResourceFactory.GetString("CALBEDEX_BIM_PLGIN_ACTIVE_VIEW");
        ElevationCannotBeMatched = ResourceFactory.GetString("Could not match elevation in Calbedex, please supply an additional value.");
        DefaultOption = ResourceFactory.GetString("0 - Select Level");
    }

    public override string GetPropertyName => _pluginName;

    public override EntityId GetPropertyDefinitionId => EntityId.Level;

    public override List<AssetType> GetRequiredAssetTypes => new List<AssetType>()
    {
        AssetType.Drawing,
        AssetType.View
    };

    public override int GetMaxTextLength => 125;

    public override int GetSectionOrder => 11;

    public override PropertyTypeEnum GetPropertyType => PropertyTypeEnum.Text;

    // Retrieve and prepare the plugin specific PluginWeb_Property.
    public override PluginWeb_Property GetNewPluginProperty()
    {
        var pluginWeb_Property = new PluginWeb_Property();
        pluginWeb_Property.PropertyName = GetPropertyName;
        pluginWeb_Property.RequiredForAssetTypes = GetRequiredAssetTypes.ToIntsList();
        pluginWeb_Property.PropertyDefinitionMasterID = GetPropertyDefinitionId;
        pluginWeb_Property.PropertyType = GetPropertyType;
        pluginWeb_Property.TextValue = null;
        pluginWeb_Property.DropdownValue = null;
        pluginWeb_Property.AdditionalText = null;
        return pluginWeb_Property;
    }

    public override bool TryDeterminePropertyValue(UploadContext settings, PluginWeb_File file, out string logMessage)
    {
        logMessage = $"{GetPropertyName} - Skipped";

        return false;
    }

    public override bool CanAddToFolder(List<PluginWeb_Folder> model, PluginWeb_File ifcFile)
    {
        return false;
    }

    /// <summary>
    /// Returns true for every upload context, with no feature flag or setting consulted.
    /// </summary>
    public override bool IsApplicable(UploadContext settings)
    {
        return true;
    }

    /// <summary>
    /// Declares the ActiveView custom property id; ApplyViewPortName below likewise reacts only to
    /// the ActiveView definition.
    /// </summary>
    public override List<CustomPropertyId> GetCustomPropertyIds()
    {
        return new List<CustomPropertyId>()
        {
            CustomPropertyId.ActiveViewPropertyId
        };
    }

    protected override void ApplyViewPortName(UploadContext settings, CustomPropertyBase plugin, PluginWeb_File file, object data)
    {
        // Only handle response for the ActiveView plugin
        if (plugin.GetPropertyDefinitionId != EntityId.ActiveView)
            return;

        // guid stays empty when the viewport or its ActiveViewGuid is missing; TrySetValue then
        // rejects the empty guid and the failure is logged below.
        string guid = string.Empty;
        if (LinkedModelProperty.MatchesDefaultEntry(file))
        {
            guid = DefaultEntryGuid;
        }
        else
        {
            var selectedId = LinkedModelProperty.GetDropdownId(file);
            // The record, its ViewPorts list and the matching viewport may each be absent; any gap
            // leaves guid empty.
            var viewPort = settings.Data.GetRecord(file.Guid)?.ViewPorts?.Find(x => x.Guid == selectedId);
            if (viewPort != null)
            {
                guid = viewPort.ActiveViewGuid ?? string.Empty;
            }
        }

        var error = string.Empty;

        // A failure is only written to the log file and not shown to the user; the property keeps
        // its previous value.
        if (!TryApplyResponse(settings, file, guid, ref error))
        {
            AppInfo2.GetInstance().LogMessage($"Failed to get level.\nReason: {error}", null, displayToUser: false, logErrorToFile: true);
        }
    }

    public override void AssignLevels(UploadContext settings, List<PluginWeb_File> uploads)
    {
        // Both lists default to empty, so a missing mapping simply yields no matches later.
        var def = new List<ViewLevel>();
        var elevationmappings = new List<ResponseLevelsElevationMapping>();
        var levelMapping = settings.ContextController.ProjectInformation.GetLevelMappingForBuilding(settings.Data.SelectedBuilding.BuildingID, settings.Data.SelectedBuilding.BuildingModelID);
        if (levelMapping?.Levels != null)
        {
            // Levels without an elevation are dropped here, which lets GetLevelofVier read
            // Elevation.Value without a null check.
            def = levelMapping.Levels.Where(add => add.Elevation.HasValue).ToList();
        }
        if (levelMapping?.ElevationMappings != null)
        {
            elevationmappings = levelMapping?.ElevationMappings;
        }

        var partedAssets = settings.Data.PartedAssets;

        foreach (var uploadFile in uploads)
        {
            PartedAsset view = null;
            var record = settings.Data.GetRecord(uploadFile.Guid);

            // Only drawings and views get a level; models, IFC files and any other asset type are
            // skipped.
            switch (uploadFile.FileAssetType)
            {
                case AssetType.Drawing:
                    view = GetSheetName(record, uploadFile, partedAssets);
                    break;

                case AssetType.View:
                    view = GetDiscipline(record, partedAssets);
                    break;

                case AssetType.Model:
                    continue;

                case AssetType.IFC:
                    // Do not handle IFC files
                    continue;

                default:
                    continue;

            }

            if (view != null)
            {
                // BestFit is stored on the shared PartedAsset, not only used locally, because
                // TrySetValue reads it again later.
                view.BestFit = GetLevelofVier(view, def, elevationmappings);
                var property = GetPropertyIfExists(uploadFile);
                if (property != null)
                {
                    // The flag starts true and is set back to false only in the unmatched branch
                    // below.
                    view.HasElevationinModel = true;
                    if (view.BestFit == null)
                    {
                        // Views listed in AddWhichAreNotInProject get InSettings and show
                        // DefaultOption. Other unmatched views get the ElevationCannotBeMatched
                        // hint, and ElevationIsValid is set so TrySetValue can restore that hint.
                        if (settings.Data.Options.AddWhichAreNotInProject.Contains(view.Guid))
                        {
                            view.InSettings = true;
                        }
                        else
                        {
                            view.InSettings = false;
                            view.ElevationIsValid = true;
                            property.AdditionalText = ElevationCannotBeMatched;
                        }

                        view.BestFit = new ViewLevel()
                        {
                            Name = view.Name,
                            ExternalID = ExternalIds.Combine(view.Guid, settings.Data.SelectedBuilding.ExternalID, null),
                            Elevation = view.Elevation,
                            DefaultDrawingExternalID = null,
                            DefaultDrawingName = null,
                            UserType = Calbedex.Plugins.Core.RPC.LevelUserTypeEnum.Invalid,
                        };
                        view.HasElevationinModel = false;
                    }

                    // For example, InSettings true gives DefaultOption. Otherwise a level named by
                    // BestFit with elevation 3.0 is passed as (name, 3.0) to
                    // DropdownFactory.FormatLevel.
                    property.TextValue = (view.InSettings) ? DefaultOption : DropdownFactory.FormatLevel(view.BestFit.Name, view.BestFit.Elevation.Value);


                }
            }
        }
    }

    /// <summary>
    /// Pass one picks the mapping whose elevation is nearest within 0.01. For a view at 3.005,
    /// mappings at 3.000 (gap 0.005) and 3.012 (gap 0.007) select the 3.000 mapping's ExternalID.
    /// Pass two returns the first level with that ExternalID at once, overriding any nearer level
    /// seen before it. Otherwise it keeps the level nearest within 0.2: for a view at 5.10, levels
    /// at 5.00 (gap 0.10) and 5.25 (gap 0.15) give 5.00.
    /// </summary>
    private ViewLevel GetLevelofVier(PartedAsset view, List<ViewLevel> levels, List<ResponseLevelsElevationMapping> elevationmappings)
    {
        /// From the Calbedex model we retrieve the nearest elevation if exists within a 0.01m tollerance.
        /// we then match this elevation to the list of defined elevations for the project, 
        /// if this exists we use this value to determine the levels currently in Calbedex.
        /// Otherwise we calculate the closet level to the exact object elevation. 
        var ExtenalIDToMatch = string.Empty;
        // The comparison is strict, so a gap of exactly 0.01 does not count; each later hit must
        // be strictly closer than the last.
        var closetElevation = 0.01d;

        foreach (var lvl in elevationmappings)
        {
            if (Math.Abs(lvl.Elevation - view.Elevation) < closetElevation)
            {
                closetElevation = Math.Abs(lvl.Elevation - view.Elevation);
                ExtenalIDToMatch = lvl.ExternalID;
            }
        }

        // Also strict: a level exactly 0.2 away is not chosen, and on equal gaps the first level
        // seen wins.
        double distance = 0.2d;
        ViewLevel bestfit = null;
        var value = view.Elevation;
        foreach (var lvl in levels)
        {
            if (ExtenalIDToMatch == lvl.ExternalID)
            {
                bestfit = lvl;
                break;
            }
            if (Math.Abs(lvl.Elevation.Value - value) < distance)
            {
                distance = Math.Abs((double)lvl.Elevation - value);
                bestfit = lvl;
            }
        }
        return bestfit;
    }

    /// <summary>
    /// A drawing is resolved in three steps, and any missing link returns null. The ActiveView
    /// dropdown's selected entry id finds a viewport in the record, and that viewport's
    /// ActiveViewGuid finds the PartedAsset.
    /// </summary>
    private PartedAsset GetSheetName(PropertyRecord file, PluginWeb_File uploadfile, List<PartedAsset> partedassets)
    {
        var active = string.Empty;
        var dropdown = uploadfile.GetPropertyIfExists(EntityId.ActiveView);
        active = dropdown?.DropdownValue?.SelectedEntry?.Id;
        if (active == null) { return null; }
        var view = file.ViewPorts.Find(x => x.Guid == active);
        if (view == null || view.ActiveViewGuid == null) { return null; }
        return partedassets.Find(x => x.Guid == view.ActiveViewGuid);
    }

    /// <summary>
    /// A view is matched by comparing each PartedAsset's ViewGuid with the record's Guid; the first
    /// match wins.
    /// </summary>
    private PartedAsset GetDiscipline(PropertyRecord view, List<PartedAsset> partedassets)
    {
        return partedassets.Find(x => x.ViewGuid == view.Guid);
    }

    private readonly string DefaultOption;
    private readonly string ElevationCannotBeMatched;

    /// <summary>
    /// This method takes the received Guid and transforms it into the correct value and sets the error Message.
    /// </summary>
    /// <param name="settings">Settings from the Calbedex Upload Flow</param>
    /// <param name="file">Uploaded File</param>
    /// <param name="property">Property to set</param>
    /// <param name="value">Received Guid</param>
    /// <param name="error">Result Error string</param>
    /// <returns>True - if Guid is Valid, False else.</returns>
    protected override bool TrySetValue(UploadContext settings, PluginWeb_File file, PluginWeb_Property property, object value, ref string error)
    {
        // Convert.ToString turns null into an empty string, which the next check rejects.
        var uniqueId = Convert.ToString(value);

        if (string.IsNullOrEmpty(uniqueId))
        {
            error = $"Deserizization failed, Object has no Guid {uniqueId}";
            return false;
        }

        // The default entry clears both text and hint and counts as success, without any
        // PartedAsset lookup.
        if (uniqueId == DefaultEntryGuid)
        {
            property.TextValue = string.Empty;
            property.AdditionalText = null;
            return true;
        }

        var PartedAsset = settings.Data.PartedAssets.Find(x => x.Guid == uniqueId);

        if (PartedAsset == null)
        {
            error = $"Could not find PartedAsset of {uniqueId}";
            return false;
        }

        // The hint is cleared first, so it reappears only for assets flagged ElevationIsValid by
        // AssignLevels.
        property.AdditionalText = null;

        if (PartedAsset.InSettings == true)
        {
            property.TextValue = DefaultOption;
            return true;
        }

        // Relies on the BestFit that AssignLevels stored on this PartedAsset.
        property.TextValue = DropdownFactory.FormatLevel(PartedAsset.BestFit.Name, PartedAsset.BestFit.Elevation.Value);

        if (PartedAsset.ElevationIsValid == true)
        {
            property.AdditionalText = ElevationCannotBeMatched;
        }

        return true;
    }

    public override string GetValueToUpload(PluginWeb_File file)
    {
        var property = GetPropertyIfExists(file);

        // A missing property uploads as an empty string rather than null.
        return property is null ? string.Empty : property.TextValue;
    }

    public override bool CanSaveFiles(UploadContext settings, List<PluginWeb_File> files)
    {
        return true;
    }
}
