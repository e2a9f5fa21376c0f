/*
 * Checks an export package's files on disk: each listed document must exist under the working
 * directory and be non-empty, file paths must not repeat, and the archive must be there too. Each
 * loop combines results with &= instead of returning early, so every file is checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class ProjectFileValidator : EntityValidator2<ExportPackage>
{
    private bool AllFilesExist(List<FileReference2> files, string directory)
    {
        var result = true;
        foreach (var file in files)
        {
            var exists = FileExists(directory, file.FilePath);
            if (!exists)
            {
                // Each missing file gets its own fatal log entry, naming its path and the
                // directory that was searched.
                Logger.LogFatal(ResourceStrings.LookupString(-337318027) + file.FilePath + ResourceStrings.LookupString(-337318070) + directory, null);
            }

            result &= exists;
        }

        return result;
    }

    private bool FileExists(string directory, string fileName)
    {
        // A missing directory makes every file count as missing.
        if (!Directory.Exists(directory))
        {
            return false;
        }

        return File.Exists(Path.Combine(directory, fileName));
    }

    private bool HasUniqueFileNames(List<FileReference2> files)
    {
        var result = true;
        var seenNames = new List<string>();
        foreach (var name in files.Select(file => file.FilePath))
        {
            // Uses plain string equality, so paths that differ only in case count as distinct;
            // once a repeat is found, the result stays false.
            result &= !seenNames.Contains(name);
            seenNames.Add(name);
        }

        return result;
    }

    private bool AllFilesHaveContent(List<FileReference2> files, string directory)
    {
        var result = true;
        foreach (var file in files)
        {
            var fullPath = Path.Combine(directory, file.FilePath);
            // Only a size above zero passes.
            result &= SystemHelpers.GetFileSize(fullPath) > 0L;
        }

        return result;
    }

    private bool DocumentsExist(ExportPackage package)
    {
        return AllFilesExist(package.Documents, package.WorkingDirectory);
    }

    private bool DocumentsHaveContent(ExportPackage package)
    {
        return AllFilesHaveContent(package.Documents, package.WorkingDirectory);
    }

    private bool ArchiveExists(ExportPackage package)
    {
        return FileExists(package.WorkingDirectory, package.ArchiveFileName);
    }
}
