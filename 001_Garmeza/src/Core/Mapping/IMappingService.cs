/*
 * Builds local mapping data from report and project sections plus source and target files, and
 * splits mapping data back into a source list and a target list.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IMappingService {
    List<PluginWeb_LocalFileMappingData> BuildMappingFiles(List<ReportSection> sections, List<ProjectSection> projectSections, List<CadModelFile> sourceFiles, List<ExportRecord2> targetFiles);

    (List<CadModelFile>, List<ExportRecord2>) SplitMappingFiles(List<PluginWeb_LocalFileMappingData> files);

    List<CadModelFile> GetSourceMappings();

    List<ExportRecord2> GetTargetMappings();
}
