/*
 * Exports a list of files with upload settings, or tries a named custom window for them.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IExportHandler {
    void ExportFiles(List<string> files, PluginWeb_UploadExportSettings settings);

    bool CustomWindow(string name, List<string> files);
}
