using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Maps the local items of the model (its groups: model files, its documents: drawings) to the files uploaded before
/// (UploadPluginBase.RunMappingUpload, MappingUploadTask). An uploaded file belongs to the local item whose guid is its
/// owner (as ComponentContext.SyncLevels reads it). Local items without an uploaded file get a row of the mapping page
/// while uploaded files are left that no local item claims; the user picks one of those for the row.
/// </summary>
internal sealed class MappingUploadOptions : IMappingService
{
    private List<CadModelFile> sourceMappings = new List<CadModelFile>();

    private List<ExportRecord2> targetMappings = new List<ExportRecord2>();

    private List<CadModelFile> sourceCandidates = new List<CadModelFile>();

    private List<ExportRecord2> targetCandidates = new List<ExportRecord2>();

    public List<PluginWeb_LocalFileMappingData> BuildMappingFiles(List<ReportSection> sections, List<ProjectSection> projectSections, List<CadModelFile> sourceFiles, List<ExportRecord2> targetFiles)
    {
        sections = sections ?? new List<ReportSection>();
        projectSections = projectSections ?? new List<ProjectSection>();
        sourceFiles = sourceFiles ?? new List<CadModelFile>();
        targetFiles = targetFiles ?? new List<ExportRecord2>();

        HashSet<string> modelGuids = new HashSet<string>(sections.Select(section => section.Guid).Where(guid => guid != null));
        HashSet<string> drawingGuids = new HashSet<string>(projectSections.Select(section => section.Guid).Where(guid => guid != null));
        sourceMappings = sourceFiles.Where(file => file.GetOwner() != null && modelGuids.Contains(file.GetOwner())).ToList();
        targetMappings = targetFiles.Where(file => file.GetOwner() != null && drawingGuids.Contains(file.GetOwner())).ToList();
        sourceCandidates = sourceFiles.Except(sourceMappings).ToList();
        targetCandidates = targetFiles.Except(targetMappings).ToList();

        List<PluginWeb_LocalFileMappingData> rows = new List<PluginWeb_LocalFileMappingData>();
        if (sourceCandidates.Count > 0)
        {
            foreach (ReportSection section in sections.Where(section => !sourceMappings.Exists(file => file.GetOwner() == section.Guid)))
            {
                rows.Add(CreateRow(section.Name, section.Guid, string.Empty, true, sourceCandidates));
            }
        }
        if (targetCandidates.Count > 0)
        {
            foreach (ProjectSection section in projectSections.Where(section => !targetMappings.Exists(file => file.GetOwner() == section.Guid)))
            {
                rows.Add(CreateRow(section.Name, section.Guid, section.Code ?? string.Empty, false, targetCandidates));
            }
        }
        return rows;
    }

    public (List<CadModelFile>, List<ExportRecord2>) SplitMappingFiles(List<PluginWeb_LocalFileMappingData> files)
    {
        List<CadModelFile> models = new List<CadModelFile>(sourceMappings);
        List<ExportRecord2> drawings = new List<ExportRecord2>(targetMappings);
        foreach (PluginWeb_LocalFileMappingData row in files ?? new List<PluginWeb_LocalFileMappingData>())
        {
            string id = row.CalbedexFiles?.SelectedEntry?.Id;
            if (string.IsNullOrEmpty(id))
            {
                continue;
            }
            if (row.IsModel)
            {
                CadModelFile model = sourceCandidates.Find(file => GetId(file) == id);
                if (model != null)
                {
                    model.SetOwner(row.NativeFileGuid);
                    sourceCandidates.Remove(model);
                    models.Add(model);
                }
            }
            else
            {
                ExportRecord2 drawing = targetCandidates.Find(file => GetId(file) == id);
                if (drawing != null)
                {
                    drawing.SetOwner(row.NativeFileGuid);
                    targetCandidates.Remove(drawing);
                    drawings.Add(drawing);
                }
            }
        }
        sourceMappings = models;
        targetMappings = drawings;
        return (models, drawings);
    }

    public List<CadModelFile> GetSourceMappings()
    {
        return sourceMappings;
    }

    public List<ExportRecord2> GetTargetMappings()
    {
        return targetMappings;
    }

    private static string GetId(DocumentInfo file)
    {
        return file.GetSize().ToString(CultureInfo.InvariantCulture);
    }

    private static PluginWeb_LocalFileMappingData CreateRow<T>(string name, string guid, string sheetNumber, bool isModel, List<T> candidates) where T : DocumentInfo
    {
        BoxPropertyDropdown dropdown = new BoxPropertyDropdown { Entries = new List<BoxPropertyDropdownEntry>() };
        foreach (T candidate in candidates)
        {
            dropdown.Entries.Add(new BoxPropertyDropdownEntry { Id = GetId(candidate), Key = GetId(candidate), DisplayValue = candidate.GetName() });
        }
        T sameName = candidates.Find(candidate => string.Equals(candidate.GetName(), name, System.StringComparison.OrdinalIgnoreCase));
        dropdown.SelectedEntry = sameName == null ? null : dropdown.Entries.Find(entry => entry.Id == GetId(sameName));
        return new PluginWeb_LocalFileMappingData
        {
            LocalFileName = name,
            NativeFileGuid = guid,
            SheetNumber = sheetNumber,
            IsModel = isModel,
            CalbedexFiles = dropdown
        };
    }
}
