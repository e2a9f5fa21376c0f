#region Import declarations
using System;
using System.IO;
using System.Linq;
#endregion

public sealed class PackageFile
{
    private readonly string filePath;
    private AssetItem loadedPackage;
    private readonly bool requiresRefresh;
    public PackageFile(ExportPackage file)
    {
        this.filePath = Path.Combine(file.WorkingDirectory, file.ArchiveFileName);
        this.SetLoadedPackage(LoadPackage(file));
        requiresRefresh = file.Documents.Any(x => x.IsLinked) || file.GetLegacyMode();
    }
    public string GetFilePath() => filePath;
    public AssetItem GetLoadedPackage() => loadedPackage;
    public void SetLoadedPackage(AssetItem value) => loadedPackage = value;
    public bool GetRequiresRefresh() => requiresRefresh;
    private AssetItem LoadPackage(ExportPackage file)
    {
        byte[] schemaBlob; int schemaBlobLng = 0;
        try
        {
            schemaBlob = File.ReadAllBytes(file.TempArchivePath);
            schemaBlobLng = schemaBlob.Length / 1024;
            Logger.LogDebug("Read " + schemaBlobLng + " KB of schema data...", null);
        }
        catch (Exception ex)
        {
            Logger.LogError("Couldn't read data from file " + file.WorkingDirectory + ": ", ex);
            throw;
        }
        try { File.Delete(file.TempArchivePath); } catch (Exception) { }
        if (file.Documents.Count(to => to.IsLinked) > 1)
        {
            throw new PackageValidationException("Multiple main composition types for: " + file.ProjectIdentifier);
        }

        var result = new AssetItem
        {
            PluginDirectory = file.Notes,
            SchemaFileContent = schemaBlob,
            SchemaFileName = file.ProjectIdentifier,
            SchemaFileVersion = file.PendingName,
            TeklaAssemblyPath = file.Metadata,
            TypeCompositions = file.PendingCount,
            TypeExtensions = file.InvalidCount,
            TypeMain = file.ValidCount
        };
        result.SetStrictMode(file.GetStrictMode());
        return result;
    }
}
