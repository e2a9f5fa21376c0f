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
}
