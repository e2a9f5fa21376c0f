/*
 * Builds the settings for an IFC configuration dialog and applies the configuration it returns,
 * all through an upload session given at construction. InitCommandArgs sizes and titles the
 * dialog, points it at a dashboard page under the session token, and attaches a command object
 * bound to this instance. ApplyIfcConfiguration stores the configuration on the IFC upload file
 * and, once the session accepts the start, queues it and refreshes the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class IfcUploadPlugin : IViewStateProvider
{
    private readonly IUploadSession _ifcConfigurationService;

    public IfcUploadPlugin(IUploadSession ifcConfigurationService)
    {
        _ifcConfigurationService = ifcConfigurationService;
    }

    public UploadSettings InitCommandArgs()
    {
        UploadSettings result = new UploadSettings();

        result.SetWidth(500);
        result.SetHeight(400);
        result.SetTitle(@"Configure IFC export");
        var dashUrlBase = _ifcConfigurationService.GetToken() + @"/dashboard/dashboard/";
        // The URL becomes token + "/dashboard/dashboard/configure-IFC"; new Uri throws
        // UriFormatException unless that is absolute, so the token must carry scheme and host.
        result.SetUrl(new Uri(string.Join(string.Empty, new[] { dashUrlBase, @"configure-IFC" })).ToString());

        List<CommandsBase> cmds = new List<CommandsBase>();
        cmds.Add(new IFCConfigurationServiceCommands(this));
        // Passed by ref, so the session can add commands or swap in another list, and whatever it
        // leaves is stored.
        _ifcConfigurationService.LoadCommands(ref cmds);
        result.SetCommands(cmds);
        return result;
    }


    public void ApplyIfcConfiguration(string ifcConfiguration)
    {
        var file = _ifcConfigurationService.GetUploadState().Find(f => f.FileAssetType == ResourceKind.IFC);

        if (file != null)
        {
            file.IFCConfiguration = ifcConfiguration;
            if (_ifcConfigurationService.TryStartUpload(file.NativeFileGuid, (LongId)(-998L), ifcConfiguration, false))
            {
                _ifcConfigurationService.QueueFiles(new List<PluginWeb_File>() { file });

                _ifcConfigurationService.GetUploadState().AddOrReplace(ifcConfiguration);

                _ifcConfigurationService.GetClient().UpdateFiles();
                return;
            }
        }

        // Reached when no IFC file exists or TryStartUpload refuses; with no file, the name in the
        // message is empty.
        Logger.LogWarning($"Could not set IFC configuration: {file?.FileName}. IFC configuration was: {ifcConfiguration}", null);
    }

    public bool IsValidName(string ifcConfigurationString)
    {
        var configuration = ifcConfigurationString;

        return !string.IsNullOrEmpty(configuration);
    }

    public List<string> GetFileNames()
    {
        return _ifcConfigurationService
           .GetUploadQueue()
           .GetItems()
           .Select(table => table.Name)
           .ToList();
    }

    public string GetProjectName()
    {
        return this._ifcConfigurationService.GetUploadState().Project.GetName();
    }
}
