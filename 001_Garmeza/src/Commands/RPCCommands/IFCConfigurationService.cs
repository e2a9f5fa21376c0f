using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The IFC configuration page of the upload (UploadPluginBase.ShowIfcConfiguration, IFCConfigurationServiceCommands):
/// the user picks the IFC export configuration that the IFC files of the upload are exported with. The configurations
/// offered are the ones the model's files name, with the one the upload settings hold; the choice is kept in the upload
/// settings (their model identifier, written into the filter as its name) and on every IFC file.
/// </summary>
internal sealed class IFCConfigurationService
{
    private readonly UploadPluginBase plugin;

    public IFCConfigurationService(UploadPluginBase plugin)
    {
        this.plugin = plugin ?? throw new ArgumentNullException(nameof(plugin));
    }

    public ImportOptions GetStructure()
    {
        ImportOptions options = new ImportOptions();
        options.SetName(ResourceStrings.LookupString(-337316062));
        options.SetIndex(700);
        options.SetLevel(720);
        options.SetOffset(500);
        options.SetPriority(600);
        options.SetHandle(plugin.GetHandle());

        string reactViewEndpoint = plugin.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        List<ServiceCommands> commands = new List<ServiceCommands>
        {
            new IFCConfigurationServiceCommands(this)
        };
        options.SetCode(new Uri(string.Join(ResourceStrings.LookupString(-337367521), new string[] { reactViewEndpoint, ResourceStrings.LookupString(-337316062) })).ToString());
        options.SetItems(commands);
        plugin.CollectServices(ref commands);
        return options;
    }

    public List<string> InitializeIFCConfigurations()
    {
        List<string> configurations = GetIfcFiles()
            .Select(file => file.IFCConfiguration)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToList();
        string current = GetCurrentlySelectedIFCConfig();
        if (!string.IsNullOrWhiteSpace(current))
        {
            configurations.Add(current);
        }
        return configurations.Distinct(StringComparer.Ordinal).OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToList();
    }

    public string GetCurrentlySelectedIFCConfig()
    {
        return plugin.GetUploadState2().UploadSettings.GetModelIdentifier();
    }

    public bool CanCommitIFCTypeConfigSelection(string configuration)
    {
        return !string.IsNullOrWhiteSpace(configuration);
    }

    public void CommitIFCTypeConfigSelection(string configuration)
    {
        if (!CanCommitIFCTypeConfigSelection(configuration))
        {
            return;
        }
        plugin.GetUploadState2().UploadSettings.SetModelIdentifier(configuration);
        List<PluginWeb_File> changed = GetIfcFiles();
        changed.ForEach(file => file.IFCConfiguration = configuration);
        if (changed.Count > 0)
        {
            plugin.SetFiles(changed);
        }
    }

    private List<PluginWeb_File> GetIfcFiles()
    {
        return plugin.GetUploadState2().Files.Where(file => file.FileAssetType == ViewKind.IFC).ToList();
    }
}
