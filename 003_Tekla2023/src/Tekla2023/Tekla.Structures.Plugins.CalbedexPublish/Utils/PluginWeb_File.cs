/*
 * Turns a source item into a PluginWeb_File upload record. BuildFile sets the names, marks the
 * asset as IFC and hashes the model GUID. Merge then adds properties, a file name and box data
 * from a matching catalog template. Merge should run after BuildFile, because it may replace the
 * FileName that BuildFile set. ApplyOptions and ApplyIfcConfiguration copy export options and
 * settings onto the record.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;

internal sealed class PluginFileMapper : FileBuilderBase<SourceItem, ExportOptions2>
{
    public override PluginWeb_File BuildFile(SourceItem sourceItem)
    {
        PluginWeb_File returnElement = new PluginWeb_File() { Title = String.Empty };
        returnElement.FileName = FormatIFCFilename(sourceItem.FullName);
        returnElement.NativeCadName = sourceItem.FullName;
        returnElement.FileAssetType = ResourceKind.IFC;
        returnElement.NativeFileGuid = HashUtil2.StringToGuid(sourceItem.GetModelGuid());
        return returnElement;
    }

    public override void Merge(PluginWeb_File upstreamFile, IProjectCatalog catalog, LongId? pairId = null)
    {
        // Picks the first template whose building model id equals pairId. It stays null when there
        // is no catalog or no template matches.
        var existingFile = catalog != null ? catalog.GetTemplates().Find(x => (long?)x.GetBuildingModelId() == (long?)pairId) : null;

        List<IProjectView> projectViews = catalog?.GetProjectInfos();
        // Properties always ends up non-null: it becomes an empty list when there is no catalog,
        // no project views, or the converter returns null.
        upstreamFile.Properties = (projectViews != null
                                    ? PropertyConverterExtensions.ToPropertyList(projectViews, existingFile?.GetAvailableModels())
                                    : null) ?? new List<PluginWeb_Property>();
        // The name from BuildFile is kept unless the matched template has a selection key that is
        // not blank.
        upstreamFile.FileName = !String.IsNullOrWhiteSpace(existingFile?.GetSelectionKey())
                                ? existingFile?.GetSelectionKey()
                                : upstreamFile.FileName;

        // Box items return early, so they never reach the ElementWithBox branch below. Box data is
        // set only when a template actually matched.
        if (existingFile is BoxItem || catalog is IBoxItemMarker)
        {
            if (existingFile != null)
            {
                upstreamFile.BoxData = PluginWeb_BoxData.From((BoxItem)existingFile);
            }
            return;
        }

        if (existingFile is ElementWithBox || catalog is IBoxOwner)
        {
            upstreamFile.BoxData = PluginWeb_BoxData.From((ElementWithBox)existingFile, catalog);
        }
    }

    public override void ApplyOptions(PluginWeb_File s, ExportOptions2 options)
    {
        s.BuildingModelExternalId = options.getExistingBuildingModelExternalId();
        s.BuildingModelId = (LongId)options.getExistingBuildingModelId();
        // The last upload time is converted to local time and formatted as year-month-day, 24-hour
        // time, then the UTC offset.
        s.LastUpload = options.getExistingLastUpload().ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss:zzz");
        s.ExistingBimTitle = options.getExistingFileTitle();
    }

    internal void ApplyIfcConfiguration(PluginWeb_File fileToSend, UploadSettingsDocument settingsDocument)
    {
        // A null or empty model name is stored as null, never as an empty string.
        fileToSend.IFCConfiguration = string.IsNullOrEmpty(settingsDocument.GetModelName()) ? null : settingsDocument.GetModelName();
    }

    private string FormatIFCFilename(string fileName)
    {
        // Only the bare file name, without its directory, is passed on to CharParser.Parse.
        fileName = AppDataPaths.removeFilepathFromFilename(fileName);
        return CharParser.Parse(fileName, StringTable.GetString(-260661530));
    }
}
