/*
 * Turns a list of per-file import statuses into an ExportRequest report, keying each status's
 * error, warning and server error by its file GUID in three parallel lists.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
using System.Linq;

internal static class ReportExtensions
{
    internal static ExportRequest ToReport(this List<ImportStatus> listWithFilesNotLoaded)
    {
        var report = new ExportRequest();
        report.SetNames(null);
        report.SetPaths(null);

        report.SetHeaders(listWithFilesNotLoaded.Select(e => new KeyValueStringString(e.FileGuid, e.Error)).ToList());

        report.SetParameters(listWithFilesNotLoaded.Select(e => new KeyValueStringString(e.FileGuid, e.Warning)).ToList());

        report.SetMetadata(listWithFilesNotLoaded.Select(e => new KeyValueStringString(e.FileGuid, e.ServerError)).ToList());

        // The title takes the first entry's server error, or null when the list is empty.
        report.SetTitle(listWithFilesNotLoaded.Select(e => e.ServerError).FirstOrDefault());
        return report;
    }
}
