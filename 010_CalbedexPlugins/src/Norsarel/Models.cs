/*
 * Builds and edits a dropdown property that links model, IFC and drawing files to a model entry or
 * viewport. PopulateValues fetches view data from the backend once, then fills each file's payload
 * through one of two PopulateCadDropdown overloads, chosen by asset type. TryParseValue later
 * changes the selection by entry key. Drawing dropdowns also get one shared default entry, built
 * once in the static constructor. MatchesDefaultEntry recognises that entry by the hash-code
 * string used as its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class LinkedModelProperty : CustomPropertyBase
{
    /// <summary>
    /// Built once and shared by every instance; the drawing overload of PopulateCadDropdown adds it
    /// to each drawing dropdown, and its empty Guid is passed along with it.
    /// </summary>
    private static readonly ViewPort defaultEntry;
    private readonly string propertyName;

    public LinkedModelProperty()
    {
        // Localized per instance; besides being the property name, it is written into the Details
        // of the main-model entry.
        propertyName = ResourceFactory.Localize(ResourceStrings.Get(-697937879));
    }
    static LinkedModelProperty()
    {
        var stockEntry = new ViewPort
        {
            Name = ResourceStrings.Get(-697937861),

            Guid = string.Empty,
        };
        stockEntry.AddLocalization(ResourceStrings.Get(-697922113));
        defaultEntry = stockEntry;
    }
    public override string PropertyName => propertyName;
    /// <summary>
    /// The static getters below look the property up by the same literal id, so the two must change
    /// together.
    /// </summary>
    public override EntityId PropertyDefinitionId => (EntityId)(-997L);
    public override List<AssetType> RequiredAssetTypes => new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing };
    public override int MaxLength => 150;

    public override int DisplayOrder => 10;

    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Enum;

    /// <summary>
    ///     Construct a new <see cref="PluginWeb_Property"/>-instance.
    /// </summary>
    public override PluginWeb_Property MakePropertyPayload() =>
        new PluginWeb_Property
        {
            PropertyName = PropertyName,
            RequiredForAssetTypes = ListConverter.Convert(RequiredAssetTypes),
            PropertyDefinitionMasterID = PropertyDefinitionId,
            PropertyType = PropertyType,
            DropdownValue = null,
            TextValue = null
        };

    /// <summary>
    /// Reports success with an empty message and leaves the file untouched.
    /// </summary>
    public override bool GetModelRPCValue(UploadContext ctx, PluginWeb_File file, out string errorMessage)
    {
        errorMessage = string.Empty;
        return true;
    }

    public override bool IsFolderExcluded(List<PluginWeb_Folder> validFolders, PluginWeb_File file) => false;

    public override bool IsSatisfied(UploadContext ctx) => true;

    /// <summary>
    /// With no selected entry the left side is null, which never equals the key string, so the
    /// result is false.
    /// </summary>
    public static bool MatchesDefaultEntry(PluginWeb_File file) => GetSelectedEntry(file)?.Key == defaultEntry.GetHashCode().ToString();
    /// <summary>
    /// Each step is null-conditional, so a missing file, property, dropdown or selection yields
    /// null instead of throwing.
    /// </summary>
    public static string GetDropdownDisplayValue(PluginWeb_File? file) => file?.GetPropertyIfExists((EntityId)(-997L))?.DropdownValue?.SelectedEntry?.DisplayValue;
    public static string GetDropdownId(PluginWeb_File? file) => file?.GetPropertyIfExists((EntityId)(-997L))?.DropdownValue?.SelectedEntry?.Id;

    public static CAD_DropdownEntry GetSelectedEntry(PluginWeb_File? file) => file?.GetPropertyIfExists((EntityId)(-997L))?.DropdownValue?.SelectedEntry;


    /// <summary>
    /// Only Model, IFC and Drawing files get a dropdown; other asset types fall through the switch
    /// and are logged if their dropdown is still null.
    /// </summary>
    public override void PopulateValues(UploadContext ctx, List<PluginWeb_File> itemsToPopulate)
    {
        var viewPorts = ctx.GetBackend().GetViewData().BuildingModel;
        // Sheets and views are merged into one list so a drawing's viewport can be found by its
        // DrawingExternalID in a single search.
        var viewPortsGeometries = ctx.GetBackend().GetViewData().Sheets.Concat<ViewFragment>(ctx.GetBackend().GetViewData().Views).ToList();
        foreach (var file in itemsToPopulate)
        {
            var itemPayload = GetModelForUpload(file);
            if (itemPayload is null) continue;

            switch (file.FileAssetType)
            {
                case AssetType.Model:
                    {
                        var modelData = ctx.GetBackend().FindModelDataFromGuid(file.Guid);
                        PopulateCadDropdown(itemPayload, modelData, FindMainViewportGeometry(viewPorts));
                        break;
                    }
                case AssetType.IFC:
                    {
                        // IFC files take their entries from the first Model-type file in the
                        // backend; if there is none, the file is logged and keeps no dropdown.
                        var fileMaster = ctx.GetBackend().ModelFiles.Find(m => m.FileAssetType == AssetType.Model);
                        if (fileMaster != null)
                        {
                            var masterModelData = ctx.GetBackend().FindModelDataFromGuid(fileMaster.Guid);
                            PopulateCadDropdown(itemPayload, masterModelData, FindMainViewportGeometry(viewPorts));
                        }
                        else AppInfo2.GetInstance().Log($"{ResourceStrings.Get(-697937906)}{file.Name}{ResourceStrings.Get(-697937794)}", null, false, true);
                        break;
                    }
                case AssetType.Drawing:
                    {
                        var drawingRecord = ctx.GetBackend().FindSheetRecordFromGuid(file.Guid);
                        // If no viewport matches the drawing's ExternalID, the geometry is null
                        // and the drawing overload falls back to its first entry.
                        var viewPort = viewPortsGeometries.Find(v => v.DrawingExternalID == file.ExternalID);
                        var geometrySelection = viewPort is null ? null : SelectionFormatter.Encode(viewPort.GeometrySelection);
                        PopulateCadDropdown(itemPayload, drawingRecord, geometrySelection, ctx.GetBackend().Platform.ExternalID);
                        break;
                    }
            }
            // Runs after every case, so it also reports the IFC case that found no model file.
            if (itemPayload.DropdownValue == null) AppInfo2.GetInstance().Log($"{ResourceStrings.Get(-697937480)}{file.Name}{ResourceStrings.Get(-697937514)}", null, false, true);
        }
    }

    /// <summary>
    /// Returns null when there is no view data or no main upload, which makes the model overload
    /// skip the geometry match.
    /// </summary>
    string? FindMainViewportGeometry(ViewBuildingModel? viewPorts) => viewPorts?.MainUpload is { } mainUpload ? SelectionFormatter.Encode(mainUpload.GeometrySelection) : null;


    /// <summary>
    /// Selection order is: the entry whose Id equals the encoded viewport geometry, then the
    /// main-model entry, then the first entry, then null. For example, with entries A and B where B
    /// is the main model and a geometry that matches neither, B is selected.
    /// </summary>
    void PopulateCadDropdown(PluginWeb_Property itemPayload, ModelData modelData, string? viewportGeometry)
    {
        var itemPayloadCad = DropdownFactory.Create<ModelEntry>(modelData.GetEntries());
        // Cleared first so that the fallback checks below start from no selection, whatever Create
        // chose.
        itemPayloadCad.SelectedEntry = null;
        var mainModel = modelData.GetEntries().Find(m => m.IsMainModel());
        var mainModelEntry = itemPayloadCad.Entries.Find(e => e.Id == mainModel?.Guid);
        if (mainModelEntry is not null) mainModelEntry.Details = propertyName;


        if (!String.IsNullOrEmpty(viewportGeometry))
        {
            var entryViewport = itemPayloadCad.Entries.Find(e => e.Id == viewportGeometry);
            if (entryViewport is not null) itemPayloadCad.SelectedEntry = entryViewport;
        }

        if (itemPayloadCad.SelectedEntry is null)
        {
            if (mainModelEntry is not null) itemPayloadCad.SelectedEntry = mainModelEntry;
            else itemPayloadCad.SelectedEntry = itemPayloadCad.Entries.Count > 0 ? itemPayloadCad.Entries[0] : null;
        }

        itemPayload.DropdownValue = itemPayloadCad;
        itemPayload.TextValue = itemPayloadCad.SelectedEntry?.DisplayValue;
    }
    /// <summary>
    /// After the viewport entries, the shared default entry is added with its hash-code string, its
    /// name and its Guid. With geometry, the selection is set only on a match; otherwise it keeps
    /// whatever Create gave it.
    /// </summary>
    void PopulateCadDropdown(PluginWeb_Property itemPayload, PropertyRecord drawingRecord, string? viewportGeometry, string platformId)
    {
        var itemPayloadCad = DropdownFactory.Create<ViewPort>(drawingRecord.ViewPorts);

        DropdownFactory.AddEntry(itemPayloadCad, defaultEntry.GetHashCode().ToString(), defaultEntry.Name, null, defaultEntry.Guid);

        if (viewportGeometry is not null)
        {
            // An entry matches on its raw Id or on that Id encoded with the platform id, so the
            // geometry may be given in either form.
            var entry = itemPayloadCad.Entries.Find(e => e.Id == viewportGeometry || SheetIdEncoder.Encode(e.Id, platformId, null) == viewportGeometry);
            if (entry is not null) itemPayloadCad.SelectedEntry = entry;
        }
        else
        {
            // Without geometry the first entry is taken, or null when the list is empty.
            itemPayloadCad.SelectedEntry = itemPayloadCad.Entries.Count > 0 ? itemPayloadCad.Entries[0] : null;
        }

        itemPayload.DropdownValue = itemPayloadCad;
        itemPayload.TextValue = itemPayloadCad.SelectedEntry?.DisplayValue;
    }
    /// <summary>
    /// Processes a file by injecting a processed value into the payload for the RPC request.
    /// </summary>
    /// <param name="ctx">The context object.</param>
    /// <param name="file">The file to be processed.</param>
    /// <param name="itemPayload">The payload object to be modified.</param>
    /// <param name="valueToInject">The value to be injected into the payload.</param>
    /// <param name="errorMessage">Error message to be displayed in the upload log.</param>
    /// <returns>True on successful processing, else false.</returns>
    protected override bool TryParseValue(UploadContext ctx, PluginWeb_File file, PluginWeb_Property? itemPayload, System.Object valueToInject, ref string errorMessage)
    {
        // valueToInject is cast directly to string, so any non-string object throws; a dropdown
        // that is missing or has no entry with that key returns false without a message.
        if (itemPayload is not null)
        {
            var valueEntryFound = itemPayload.DropdownValue?.Entries.Find(e => e.Key == (string)valueToInject);
            if (valueEntryFound is null) return false;
            else
            {
                // DropdownValue cannot be null here, because an entry was found in it.
                itemPayload.DropdownValue.SelectedEntry = valueEntryFound;
                itemPayload.TextValue = valueEntryFound.DisplayValue;
                return true;
            }
        }
        else
        {
            // Appends rather than overwrites, so messages for several files accumulate in one
            // string.
            errorMessage += file.Name + ResourceStrings.Get(-697937457);
        }
        return false;
    }

    public override string GetDisplayValue(PluginWeb_File file) => GetDropdownDisplayValue(file);

    public override bool IsApplicable(UploadContext ctx, List<PluginWeb_File> files) => true;
}
