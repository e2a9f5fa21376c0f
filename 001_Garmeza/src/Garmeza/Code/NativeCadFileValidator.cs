/*
 * Validates a ComponentContext by checking whether its file list carries a native CAD model.
 */
using System.Collections.Generic;

using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal sealed class NativeCadFileValidator : EntityValidator2<ComponentContext>
{
    private bool HasNativeCadModel(List<PluginWeb_File> files)
    {
        // List.Find returns the first Model file only, so later Model files are never checked.
        PluginWeb_File pluginWeb_File = files.Find(x => x.FileAssetType == ViewKind.Model);
        bool result;
        // True only when a Model file exists and its NativeCadName is non-empty.
        if (pluginWeb_File == null || string.IsNullOrEmpty(pluginWeb_File.NativeCadName))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }
}
