using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Tells which level objects of the model belong to the files of an upload (UploadPluginBase.RunFileValidators):
/// a view's level carries the view's section guid among its tags, a drawing's level is the one named by the drawing's section.
/// </summary>
internal static partial class HierarchyBuilder
{
    public static bool IsInScope(ObjectCopy level, ComponentContext context, ImportResult importResult, List<PluginWeb_File> files)
    {
        if (level == null || importResult == null || files == null)
        {
            return false;
        }

        List<ObjectCopy> candidates = new List<ObjectCopy> { level };
        return files.Any(file => importResult.FindDocumentByGuid(file.NativeFileGuid) != null
            && LevelMapper.FindDrawingFor(importResult, file, candidates) != null);
    }

    /// <summary>
    /// The levels of the model that go with an export (PluginDocument.LoadSegments): one entry per level object, under the
    /// Calbedex level it is mapped to (its title, else its own guid), with its elevation and the first drawing placed on it.
    /// metadataByKey gives each drawing (section guid) the level it sits on; nameById the uploaded files by id.
    /// </summary>
    internal static List<ItemData> BuildSegments(ComponentContext context, ImportResult importResult, out Dictionary<long, string> nameById, out Dictionary<string, string> metadataByKey)
    {
        nameById = new Dictionary<long, string>();
        metadataByKey = new Dictionary<string, string>();
        List<ItemData> segments = new List<ItemData>();
        if (context == null)
        {
            return segments;
        }

        foreach (ExportRecord2 record in context.GetRecords())
        {
            nameById[record.GetSize()] = record.GetName();
        }

        List<ObjectCopy> levels = LevelMappingSync.GetLevelCopies(context).Where(level => level != null && !string.IsNullOrEmpty(level.Guid)).ToList();
        foreach (ProjectSection section in importResult?.GetDocuments() ?? new List<ProjectSection>())
        {
            ObjectCopy level = (section.GetItems() ?? new List<ProjectDataRecord>())
                .Select(item => levels.Find(candidate => candidate.Guid == item.Title))
                .FirstOrDefault(candidate => candidate != null);
            if (level != null && section.Guid != null)
            {
                metadataByKey[section.Guid] = level.GetTitle() ?? level.Guid;
            }
        }

        foreach (ObjectCopy level in levels)
        {
            string externalId = level.GetTitle() ?? level.Guid;
            ItemData item = new ItemData { Name = level.Name };
            item.SetTitle(externalId);
            item.SetWeight(level.GetScale());
            item.SetIsActive(level.Tags != null && level.Tags.Count > 0);
            item.SetCode(metadataByKey.FirstOrDefault(entry => entry.Value == externalId).Key);
            item.SetOwner(level.GetIsLocked() ? Layer2.Model : Layer2.New);
            segments.Add(item);
        }
        return segments;
    }
}
