/*
 * Checks a file collection before upload, via a test on a model file's name.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

/// <summary>
/// Validates if the uploading can proceed
/// </summary>
internal sealed class FileListValidator : EntityValidator2<FileCollection>
{
    /// <summary>
    /// Looks only at the first Model-kind file; false if absent or unnamed.
    /// </summary>
    private bool HasCadNamedModel(
        List<PluginWeb_File> list)
    {
        var item = list.Find(file => file.FileAssetType == ResourceKind.Model);
        if (item == null || string.IsNullOrEmpty(item.NativeCadName))
        {
            return false;
        }
        return true;
    }
}
