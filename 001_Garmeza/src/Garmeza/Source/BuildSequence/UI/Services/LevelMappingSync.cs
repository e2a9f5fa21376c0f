using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class LevelMappingSync : IStructureProvider
{
    private const long SentinelPropertyId = -995L;

    private readonly UploadPluginBase plugin;
    private readonly ILevelMapper levelMapper;
    private ModelCollections modelCollections;
    private readonly List<string> selectedFileGuids;

    public LevelMappingSync(UploadPluginBase plugin, List<string> selectedFileGuids)
    {
        this.plugin = plugin;
        levelMapper = new LevelMapper();
        this.selectedFileGuids = selectedFileGuids;
    }

    public static BoxPropertyDropdownEntry CreateExistingLevelEntry()
    {
        BoxPropertyDropdownEntry entry = new BoxPropertyDropdownEntry
        {
            DisplayValue = MessageCatalog.ExistingLevel.GetText()
        };
        int id = MessageCatalog.ExistingLevel.GetIdentifier().GetHashCode();
        entry.Key = id.ToString();
        entry.Id = null;
        return entry;
    }

    public static BoxPropertyDropdownEntry CreateNewLevelEntry()
    {
        BoxPropertyDropdownEntry entry = new BoxPropertyDropdownEntry
        {
            DisplayValue = MessageCatalog.NewLevel.GetText()
        };
        int id = MessageCatalog.NewLevel.GetIdentifier().GetHashCode();
        entry.Key = id.ToString();
        entry.Id = null;
        return entry;
    }

    public ImportOptions GetStructure()
    {
        ImportOptions options = new ImportOptions();
        options.SetName(ResourceStrings.LookupString(-337344922));
        options.SetIndex(550);
        options.SetLevel(700);
        options.SetOffset(500);
        options.SetPriority(600);
        options.SetHandle(plugin.GetHandle());

        string viewEndpoint = plugin.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        List<ServiceCommands> commands = new List<ServiceCommands>
        {
            new LevelMappingServiceCommands(this)
        };
        options.SetCode(new Uri(string.Join(ResourceStrings.LookupString(-337367521), new string[] { viewEndpoint, ResourceStrings.LookupString(-337344943) })).ToString());
        options.SetItems(commands);
        plugin.CollectServices(ref commands);
        return options;
    }

    public List<PluginWeb_LevelMapping> LoadLevelMappings()
    {
        List<ObjectCopy> levels = GetLevelCopies(plugin.GetUploadState2());
        modelCollections = ComparisonReports.BuildModelUpload(plugin.GetSessionView().GetSessionModel().ProgramLink(), plugin.GetUploadState2());
        List<PluginWeb_LevelMapping> mappings = levelMapper.CreateMappings(levels, modelCollections.GetItems());
        EnableSelectedMappings(mappings);
        return mappings;
    }

    public bool ValidateLevelMappings(List<PluginWeb_LevelMapping> mappings)
    {
        List<KeyValuePair<string, double>> elevations = new List<KeyValuePair<string, double>>();
        modelCollections = ComparisonReports.BuildModelUpload(plugin.GetSessionView().GetSessionModel().ProgramLink(), plugin.GetUploadState2());
        List<DrawingStyle> existingLevels = modelCollections.GetItems();
        StringBuilder report = levelMapper.BuildLevelReport(mappings, existingLevels, elevations);
        if (report.Length <= 0)
        {
            return true;
        }

        plugin.GetUploadResult().Show(report.ToString(), Notifier.NoticeKind.warning, 10000);
        return false;
    }

    public void ApplyLevelMappings(List<PluginWeb_LevelMapping> mappings)
    {
        List<PluginWeb_File> changedFiles = new List<PluginWeb_File>();
        List<ObjectCopy> levels = GetLevelCopies(plugin.GetUploadState2());
        foreach (PluginWeb_LevelMapping mapping in mappings)
        {
            ObjectCopy level = levels.Find(l => l.Guid == mapping.Guid);
            if (level == null)
            {
                Logger.LogDebug(ResourceStrings.LookupString(-337344837) + mapping.Guid + ResourceStrings.LookupString(-337344882), null);
            }
            else
            {
                ApplyMapping(mapping, level);
                CollectAffectedFiles(level, changedFiles);
            }
        }

        if (!changedFiles.Any())
        {
            return;
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337344584), changedFiles.Count), null);
        plugin.SetFiles(changedFiles);
    }

    private void ApplyMapping(PluginWeb_LevelMapping mapping, ObjectCopy level)
    {
        BoxPropertyDropdownEntry selectedEntry = mapping.CalbedexLevels.SelectedEntry;
        plugin.GetUploadState2().StoredLevels.RemoveLevel(level.Guid);
        level.SetIsReadOnly(false);

        if (selectedEntry.Key == CreateExistingLevelEntry().Key || selectedEntry.Key == CreateNewLevelEntry().Key)
        {
            DrawingStyle newLevel = new DrawingStyle { Name = mapping.NewLevelName };
            newLevel.SetScale(mapping.Elevation);
            newLevel.SetDescription(level.Guid);
            newLevel.SetCode(null);
            newLevel.SetLabel(null);
            newLevel.SetLayer(Layer2.Custom);
            LevelMapper.SetLevel(newLevel.GetDescription(), newLevel);
            level.SetIsHidden(true);

            if (selectedEntry.Key == CreateNewLevelEntry().Key)
            {
                level.SetIsReadOnly(true);
                level.SetIsHidden(false);
                plugin.GetUploadState2().StoredLevels.AddLevel(level.Guid);
            }
        }
        else
        {
            DrawingStyle existingLevel = modelCollections.GetItems().Find(s => s.GetDescription() == selectedEntry.Id);
            if (existingLevel != null)
            {
                level.SetTitle(existingLevel.GetDescription());
            }
            level.SetIsHidden(false);
        }
    }

    private void CollectAffectedFiles(ObjectCopy level, List<PluginWeb_File> changedFiles)
    {
        List<PluginWeb_File> viewsAndDrawings = plugin.GetUploadState2().Files
            .FindAll(f => f.FileAssetType == ViewKind.View || f.FileAssetType == ViewKind.Drawing);
        FilePropertyHandler handler = plugin.GetUploadState2().FindHandler(h => h.GetPropertyDefinitionId() == SentinelPropertyId);

        foreach (PluginWeb_File file in viewsAndDrawings)
        {
            bool drawingHandled = false;
            foreach (string tag in level.Tags)
            {
                string error = string.Empty;
                if (file.FileAssetType == ViewKind.View && file.NativeFileGuid == tag)
                {
                    if (handler.ProcessFileProperty(plugin, file, level.Guid, ref error))
                    {
                        changedFiles.Add(file);
                    }
                }
                else if (file.FileAssetType == ViewKind.Drawing && !drawingHandled)
                {
                    drawingHandled = true;
                    ProjectSection section = plugin.GetUploadState().FindDocumentByGuid(file.NativeFileGuid);
                    if (section?.GetItems() == null || section.GetItems().Count == 0)
                    {
                        continue;
                    }

                    string fileKey = CadFilePropertyProvider.GetDropdownEntryId(file);
                    if (fileKey == string.Empty)
                    {
                        continue;
                    }

                    if (section.GetItems().Find(r => r.Guid == fileKey)?.Title == level.Guid && handler.ProcessFileProperty(plugin, file, level.Guid, ref error))
                    {
                        changedFiles.Add(file);
                    }
                }

                if (!string.IsNullOrEmpty(error))
                {
                    Logger.LogWarning(string.Concat(new string[]
                    {
                        ResourceStrings.LookupString(-337344743),
                        file.FileName,
                        ResourceStrings.LookupString(-337344675),
                        file.NativeFileGuid,
                        ResourceStrings.LookupString(-337344689),
                        error
                    }), null);
                }
            }
        }
    }

    private void EnableSelectedMappings(List<PluginWeb_LevelMapping> mappings)
    {
        if (selectedFileGuids.Count == 0)
        {
            mappings.ForEach(m => m.IsEnabled = true);
            return;
        }

        foreach (PluginWeb_File file in plugin.GetUploadState2().Files.Where(IsSelectedFile).ToList())
        {
            ProjectSection section = plugin.GetUploadState().FindDocumentByGuid(file.NativeFileGuid);
            PluginWeb_LevelMapping mapping = null;
            if (section == null)
            {
                continue;
            }

            if (file.FileAssetType == ViewKind.View)
            {
                mapping = mappings.Find(m => m.SourceGuids.Exists(g => g == section.Guid));
            }

            if (file.FileAssetType == ViewKind.Drawing)
            {
                string levelGuid = ComparisonReports.FindMatchingGuidName(section, file);
                mapping = mappings.Find(m => m.Guid == levelGuid);
            }

            if (mapping != null)
            {
                mapping.IsEnabled = true;
            }
        }
    }

    public bool ReapplyStoredMappings()
    {
        FilePropertyHandler handler = plugin?.GetUploadState2().FindHandler(h => h.GetPropertyDefinitionId() == SentinelPropertyId);
        if (handler == null)
        {
            return false;
        }

        List<ObjectCopy> levels = GetLevelCopies(plugin.GetUploadState2());
        List<PluginWeb_File> changedFiles = new List<PluginWeb_File>();
        foreach (KeyValuePair<string, ObjectCopy> stored in plugin.GetUploadState2().StoredLevels.Levels)
        {
            ObjectCopy level = levels.Find(l => l.Guid == stored.Key);
            if (level != null)
            {
                level.SetScale(stored.Value.GetScale());
                level.SetTitle(stored.Value.GetTitle());
                level.SetIsLocked(stored.Value.GetIsLocked());
                level.SetIsReadOnly(stored.Value.GetIsReadOnly());
                level.SetIsHidden(stored.Value.GetIsHidden());
                CollectAffectedFiles(level, changedFiles);
            }
        }

        if (changedFiles.Any())
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337344584), changedFiles.Count), null);
            plugin.SetFiles(changedFiles);
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337345332), null);
        return true;
    }

    // The levels of the model: those that the active view property handler of the upload has read from the import.
    internal static List<ObjectCopy> GetLevelCopies(ComponentContext context)
    {
        ActiveViewProperty handler = context.FindHandler(h => h is ActiveViewProperty) as ActiveViewProperty;
        return handler?.GetViewItems() ?? new List<ObjectCopy>();
    }

    private bool IsSelectedFile(PluginWeb_File file)
    {
        return selectedFileGuids.Contains(file.NativeFileGuid);
    }
}
