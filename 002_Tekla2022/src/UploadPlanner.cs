/*
 * Matches local upload models against cloud files and turns the matched models into layer entries,
 * with one entry per description. BuildUploadEntries loads the models, skips pending ones, tests
 * each one with HasExistingUpload, and fills two lookup maps beside the layer list.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

internal static class UploadPlanner
{
    public static bool HasExistingUpload(UploadModel model, FileCollection files, DataClient client, List<PluginWeb_File> cloudFiles)
    {
        // An explicit cloudFiles list takes precedence. Null falls back to files.CloudFiles, which
        // is what BuildUploadEntries relies on.
        foreach (PluginWeb_File file in cloudFiles ?? files.CloudFiles)
        {
            // Model and IFC assets never count as a match.
            if (file.FileAssetType == ResourceKind.Model || file.FileAssetType == ResourceKind.IFC)
            {
                continue;
            }
            // A View file matches when its NativeFileGuid appears among the model's tags.
            if (file.FileAssetType == ResourceKind.View && model.Tags.Exists(tag => tag == file.NativeFileGuid))
            {
                return true;
            }
            string modelGuid = AssetGuidResolver.GetModelGuid(file);
            if (modelGuid != null)
            {
                // Other files match when the settings entry whose Guid equals the resolved model
                // guid has a Title equal to model.Guid. A null file from GetFile gives no match.
                PluginSettings3 settings = client.GetFile(file.NativeFileGuid)?.GetSettings().Find(setting => setting.Guid == modelGuid);
                if (settings != null && settings.Title == model.Guid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static List<LayerInfo> BuildUploadEntries(FileCollection files, DataClient client, out Dictionary<long, string> modelIDtoNativeFileGuid, out Dictionary<string, string> nativeFileGuidtoModelName)
    {
        List<UploadModel> allModels = LevelMappingImporter.LoadModels(files);
        List<LayerInfo> fileNames = new List<LayerInfo>();
        modelIDtoNativeFileGuid = new Dictionary<long, string>();
        nativeFileGuidtoModelName = new Dictionary<string, string>();

        foreach (UploadModel model in allModels)
        {
            if (model.GetPending())
            {
                continue;
            }
            if (HasExistingUpload(model, files, client, null))
            {
                string fileToAssociate = model.GetDescription();
                // Models that share a description add only one layer. Later models with that
                // description just add map entries.
                if (!fileNames.Exists(viewModel => viewModel.GetLabel() == fileToAssociate))
                {
                    LayerInfo layer = new LayerInfo();
                    layer.SetLabel(fileToAssociate);
                    layer.Name = model.ParsedDescription.Name;
                    layer.SetWeight(model.ParsedDescription.GetWeight().Value);
                    layer.SetIsVisible(true);
                    layer.SetDescription(model.ParsedDescription.GetDescription());
                    layer.SetStyle(model.ParsedDescription.GetStyle());
                    fileNames.Add(layer);
                }
                // The indexer overwrites an earlier entry for the same limit. Add on the next line
                // throws ArgumentException if a model Guid repeats.
                modelIDtoNativeFileGuid[model.GetLimit()] = fileToAssociate;
                nativeFileGuidtoModelName.Add(model.Guid, model.ParsedDescription.GetModelName());
            }
        }
        return fileNames;
    }
}
