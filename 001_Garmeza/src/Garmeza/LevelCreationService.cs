using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The level creation page of the upload (UploadHelper's button, LevelCreationServiceCommands): the levels (storeys)
/// that the model files hold, among which the user picks those to be created in the building on upload.
/// The picks are the flags of the levels that the model property handler keeps (GetLevels); UploadHelper.CollectUploadFiles
/// sends the flagged ones with the upload. (The callers name this class as the interface it stood behind.)
/// </summary>
internal sealed class ILevelCreationService
{
    private readonly UploadPluginBase plugin;
    private readonly List<string> selectedFileGuids;

    public ILevelCreationService(UploadPluginBase plugin, List<string> selectedFileGuids)
    {
        this.plugin = plugin;
        this.selectedFileGuids = selectedFileGuids ?? new List<string>();
    }

    /// <summary>The levels of the model files, as the model property handler of the upload keeps them.</summary>
    public static List<EntryCopy> GetLevels(ComponentContext context)
    {
        ModelPropertyHandler handler = context.FindHandler(h => h is ModelPropertyHandler) as ModelPropertyHandler;
        return handler?.GetItems() ?? new List<EntryCopy>();
    }

    public ImportOptions GetStructure()
    {
        ImportOptions options = new ImportOptions();
        options.SetName("PluginWebDataContext");
        options.SetIndex(550);
        options.SetLevel(700);
        options.SetOffset(500);
        options.SetPriority(600);
        options.SetHandle(plugin.GetHandle());

        string viewEndpoint = plugin.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        List<ServiceCommands> commands = new List<ServiceCommands>
        {
            new LevelCreationServiceCommands(this)
        };
        options.SetCode(new Uri(string.Join(string.Empty, new string[] { viewEndpoint, "/LevelCreation" })).ToString());
        options.SetItems(commands);
        plugin.CollectServices(ref commands);
        return options;
    }

    /// <summary>The levels of the selected model files, each marked when it is picked and when the building has it already.</summary>
    public List<PluginWeb_LevelCreation> InitializeLevelCreation()
    {
        List<PluginWeb_File> files = plugin.GetUploadState2().Files;
        List<string> existingNames = ComparisonReports.BuildModelUpload(plugin.GetSessionView().GetSessionModel().ProgramLink(), plugin.GetUploadState2())
            .GetItems()?.Select(level => level.Name).ToList() ?? new List<string>();
        List<PluginWeb_LevelCreation> result = new List<PluginWeb_LevelCreation>();
        foreach (EntryCopy level in GetLevels())
        {
            List<string> sources = level.Tags ?? new List<string>();
            PluginWeb_File source = files.FirstOrDefault(file => sources.Contains(file.NativeFileGuid));
            result.Add(new PluginWeb_LevelCreation
            {
                Guid = level.Guid,
                Name = level.Name,
                Elevation = level.GetScale(),
                SourceGuids = sources,
                SourceModelFileName = source?.FileName ?? string.Empty,
                IsExisting = existingNames.Contains(level.Name),
                IsChosenForExport = level.IsFlagged(),
                IsEnabled = true
            });
        }
        return result;
    }

    /// <summary>A choice can be kept when every level it names is a level of the model files.</summary>
    public bool CanCommitLevelCreation(List<PluginWeb_LevelCreation> levels)
    {
        List<EntryCopy> known = GetLevels();
        return levels != null && levels.All(level => known.Exists(entry => entry.Guid == level.Guid));
    }

    public void CommitLevelCreation(List<PluginWeb_LevelCreation> levels)
    {
        foreach (EntryCopy entry in GetLevels())
        {
            PluginWeb_LevelCreation level = levels?.FirstOrDefault(candidate => candidate.Guid == entry.Guid);
            if (level != null)
            {
                entry.SetFlagged(level.IsChosenForExport && !level.IsExisting);
            }
        }
        plugin.RefreshFiles();
    }

    /// <summary>Drops the picks made since the last upload: no level is flagged.</summary>
    public bool RevertLevelCreationToLastUploadedState()
    {
        List<EntryCopy> levels = GetLevels(plugin.GetUploadState2());
        levels.ForEach(entry => entry.SetFlagged(false));
        return levels.Count > 0;
    }

    // The levels that the selected model files hold (all of them when nothing is selected).
    private List<EntryCopy> GetLevels()
    {
        List<EntryCopy> levels = GetLevels(plugin.GetUploadState2());
        if (selectedFileGuids.Count == 0)
        {
            return levels;
        }
        return levels.Where(level => (level.Tags ?? new List<string>()).Any(selectedFileGuids.Contains)).ToList();
    }
}
