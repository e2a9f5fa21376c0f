/*
 * Validates plugin documents: dirty and filtered state are read straight from the document, and a
 * file-count limit is checked against its settings.
 */
using System;
using Calbedex.Plugins.Core.Validation.VersionValidation;

sealed class ValidatorRegistry : EntityValidator2<PluginDocument>
{
    bool IsDocumentDirty(PluginDocument document)
    {
        return document.IsDirty();
    }

    bool IsDocumentFiltered(PluginDocument document)
    {
        return document.IsFiltered();
    }

    /// <summary>
    /// Missing settings log an error and fail the check. An offset of 0 or less means no limit.
    /// Otherwise, entries whose native GUID is absent from the properties are counted and added to
    /// GetScale. For example, a scale of 8 plus 3 new files against an offset of 10 gives 11, which
    /// fails, while exactly 10 passes.
    /// </summary>
    bool IsWithinFileLimit(PluginDocument document)
    {
        var settings = document.GetSettings();
        if (settings == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337339657), null);
            return false;
        }
        if (settings.GetOffset() > 0)
        {
            int newFiles = System.Linq.Enumerable.Count(document.DisciplineSet.Entries, file => document.DisciplineSet.GetProperties().ContainsKey(file.GetNativeGuid()) == false);
            int total = settings.GetScale() + newFiles;
            int limit = settings.GetOffset();
            if (total > limit)
            {
                Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337341173), newFiles, settings.GetScale(), settings.GetOffset()), null);
                return false;
            }
        }
        return true;
    }
}
