/*
 * Builds an import record from a FileItem. The constructor first reads the file at
 * ReadWriteIfcPath into memory, tries to delete it, and wraps the bytes and the item's metadata in
 * a FileDocument. It then fixes a refresh flag from the item's linked files. The document can be
 * replaced later through SetModel, but the path and the flag cannot change after construction.
 */
using System;
using System.IO;
using System.Linq;

/// <summary>
/// Information about the ifc file and the tekla file
/// </summary>
public sealed class ModelImporter
{
    /// <summary>
    /// Output directory combined with the output file name. This is a file path, and it is not the
    /// ReadWriteIfcPath that ReadIfcContent actually reads.
    /// </summary>
    readonly string IfcPath;
    FileDocument Document;
    readonly bool HasCustomComponentsEmbedded;

    /// <summary>
    /// Information about the ifc file and the tekla file
    /// </summary>
    public ModelImporter(FileItem param)
    {
        IfcPath = Path.Combine(param.OutputDirectory, param.OutputFileName);

        // Runs inside the constructor, so a read failure or the AppException propagates and no
        // instance is created.
        SetModel(ReadIfcContent(param));

        // True when any linked file has UseFileNameOnly set or the item reports custom component
        // references. RequiresRefresh returns this value unchanged.
        HasCustomComponentsEmbedded = param.LinkedFiles.Any(x => x.UseFileNameOnly) || param.HasCustomComponentReferences();
    }

    public string GetFolderPath()
    {
        return IfcPath;
    }

    public FileDocument GetModel()
    {
        return Document;
    }

    public void SetModel(FileDocument value)
    {
        Document = value;
    }

    public bool RequiresRefresh()
    {
        return HasCustomComponentsEmbedded;
    }

    /// <summary>
    /// Reads the ifc file into a document and removes the file afterwards
    /// </summary>
    /// <param name="param"></param>
    /// <exception cref="AppException"></exception>
    FileDocument ReadIfcContent(FileItem param)
    {
        byte[] data = default;
        try
        {
            // Loads the whole file at once. The logged size is integer kilobytes, so 5000 bytes
            // logs as 4.
            var file = File.ReadAllBytes(param.ReadWriteIfcPath);
            data = file;
            Logger.LogInfo(StringPool.GetString(744383403) + (data.Length / 1024).ToString() + StringPool.GetString(744383447), null);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744383437) + param.OutputDirectory + StringPool.GetString(744419730), ex);
            // Rethrows after logging, which keeps the original stack trace; the file is not
            // deleted on this path.
            throw;
        }

        // A failed delete is ignored, so the source file may remain on disk.
        try { File.Delete(param.ReadWriteIfcPath); }
        catch (Exception) { }

        // Two or more linked files with UseFileNameOnly raise AppException. This check runs after
        // the delete attempt above, so the source file may already be gone.
        if (param.LinkedFiles.Count(x => x.UseFileNameOnly) > 1) throw new AppException(StringPool.GetString(744383464) + param.Title);

        var document = new FileDocument
        {
            FileName = param.FileName,
            Data = data,
            Title = param.Title,
            MimeType = param.MimeType,
            Owner = param.Owner,
            Revision = param.Revision,
            Priority = param.Priority,
            Version = param.Version
        };
        // Enabled state goes through SetEnabled rather than the object initializer.
        document.SetEnabled(param.IsEnabled());

        return document;
    }
}
