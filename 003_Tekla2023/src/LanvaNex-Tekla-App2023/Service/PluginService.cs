/*
 * Builds the upload file entries for native model files and IFC source items. Every entry is
 * stamped with the label and id of the request state. Each entry then takes options from a local
 * server file with a matching GUID, if one exists, and takes catalog data. When IFC export is
 * enabled in config, each IFC item also gets a second plugin entry right after its base entry,
 * linked back to it through ParentGuid.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using PluginWeb_File = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File;

internal sealed class PluginFileBuilder
{
    /// <summary>
    /// Gives every entry its external id and model id, and gives IFC entries their file ids through
    /// GetTags.
    /// </summary>
    private readonly RequestState _file;
    private readonly UploadSettingsDocument _pluginConfig;

    public PluginFileBuilder(RequestState file, UploadSettingsDocument pluginConfig)
    {
        _file = file;
        _pluginConfig = pluginConfig;
    }

    /// <summary>
    /// Model entries come first, then IFC entries. An empty list adds nothing, but a null list
    /// would throw on Count.
    /// </summary>
    public List<PluginWeb_File> BuildFiles(List<RequestContext> model,
        List<SourceItem> ifc,
        IProjectCatalog payload,
        List<FileDescriptor> localServerFiles,
        List<ExportOptions2> localServerIfcFiles)
    {
        var webFiles = new List<PluginWeb_File>();
        if (model.Count > 0)
        {
            var draw = ConstructModelWebFiles(model, payload, _file, localServerFiles);
            webFiles.AddRange(draw);
        }

        if (ifc.Count > 0)
        {
            var move = ConstructIfcWebFiles(ifc, payload, _file, localServerIfcFiles);
            webFiles.AddRange(move);
        }

        return webFiles;
    }


    /// <summary>
    /// One mapper is reused for all model files. The first local file whose GUID equals the item's
    /// Guid supplies the options.
    /// </summary>
    private static List<PluginWeb_File> ConstructModelWebFiles(List<RequestContext> model, IProjectCatalog payload, RequestState file,
        List<FileDescriptor> localServerFiles)
    {
        var map = new FileModelMapper();
        var webFiles = new List<PluginWeb_File>();
        foreach (var f in model)
        {
            var webFile = map.BuildFile(f);
            webFile.BuildingModelExternalId = file.GetLabel();
            webFile.BuildingModelId = (LongId)file.GetLength();

            var localFile = localServerFiles.FirstOrDefault(u => u.GetGuid() == f.Guid);
            if (localFile is not null)
            {
                map.ApplyOptions(webFile, localFile);
            }

            // Catalog data is applied only when payload is present, and always without a file id.
            if (payload is not null)
            {
                map.ApplyCatalog(webFile, payload, default(LongId?));
            }

            webFiles.Add(webFile);
        }

        return webFiles;
    }

    /// <summary>
    /// This method is an instance method because the plugin IFC entries need _pluginConfig.
    /// </summary>
    private List<PluginWeb_File> ConstructIfcWebFiles(List<SourceItem> ifc,
        IProjectCatalog payload,
        RequestState file,
        List<ExportOptions2> localServerIfcFiles)
    {
        var webFiles = new List<PluginWeb_File>();
        if (ifc.Count <= 0)
        {
            return webFiles;
        }

        var baseMapper = new FileMapper();
        var pluginMapper = new PluginFileMapper();
        // The IFC export flag is read once per call, not once per item.
        var isIfcEnabled = ConfigStore.IsConfigKeyEnabled(PluginConfigKey.EnableIFCExport);

        foreach (var f in ifc)
        {
            var wif = baseMapper.BuildFile(f);
            wif.BuildingModelExternalId = file.GetLabel();
            wif.BuildingModelId = (LongId)file.GetLength();
            webFiles.Add(wif);

            // The match uses the NativeFileGuid set by the mapper, where the model path uses the
            // source Guid.
            var localFile = localServerIfcFiles.FirstOrDefault(u => u.GetGuid() == wif.NativeFileGuid);
            if (localFile is not null)
            {
                baseMapper.ApplyOptions(wif, localFile);
            }

            // ifcFileId stays null when GetTags returns null, because ?. then skips TryGetValue.
            LongId? ifcFileId = default;
            file.GetTags()?.TryGetValue(f.Guid, out ifcFileId);
            // Unlike the model path, catalog data is applied here even when payload is null.
            baseMapper.ApplyCatalog(wif, payload, ifcFileId);

            if (!isIfcEnabled)
            {
                continue;
            }

            // Options and catalog data reach the plugin entry only when a local file matched. The
            // IFC configuration is applied every time.
            var ifcFile = pluginMapper.BuildFile(f);

            if (localFile is not null)
            {
                pluginMapper.ApplyOptions(ifcFile, localFile);
                pluginMapper.ApplyCatalog(ifcFile, payload, ifcFileId);
            }

            pluginMapper.ApplyIfcConfiguration(ifcFile, _pluginConfig);
            // ParentGuid ties the plugin entry to the base entry added just before it.
            ifcFile.ParentGuid = wif.NativeFileGuid;
            webFiles.Add(ifcFile);
        }

        return webFiles;
    }
}
