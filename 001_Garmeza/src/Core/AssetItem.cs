/// <summary>
/// A package file of an export as it is uploaded: the schema file (name, content, version), the plug-in
/// directory, the model upload settings, the counts of its type compositions, extensions and main types,
/// and the storage key (upload slot) it was uploaded to.
/// The public fields are the same data under the names that ItemValidator2 and ExportSession read.
/// </summary>
public sealed class AssetItem
{
    // schema file name
    public string schemaFileName;

    // schema file content
    public byte[] schemaFileContent;

    // plug-in directory
    public string pluginDirectory;

    // schema file version
    public string schemaFileVersion;

    // counts of the type compositions, extensions and main types
    public int typeCompositions;

    public int typeExtensions;

    public int typeMain;

    // storage key (upload slot guid)
    public string storageKey;

    // model upload settings
    public ModelUploadSettings modelUploadSettings;

    private bool strictMode;

    public string SchemaFileName { get => schemaFileName; set => schemaFileName = value; }

    public byte[] SchemaFileContent { get => schemaFileContent; set => schemaFileContent = value; }

    public string PluginDirectory { get => pluginDirectory; set => pluginDirectory = value; }

    public string SchemaFileVersion { get => schemaFileVersion; set => schemaFileVersion = value; }

    public int TypeCompositions { get => typeCompositions; set => typeCompositions = value; }

    public int TypeExtensions { get => typeExtensions; set => typeExtensions = value; }

    public int TypeMain { get => typeMain; set => typeMain = value; }

    public string StorageKey { get => storageKey; set => storageKey = value; }

    public string UploadId { get => storageKey; set => storageKey = value; }

    public string FileName { get => schemaFileName; set => schemaFileName = value; }

    public ModelUploadSettings TeklaAssemblyPath { get => modelUploadSettings; set => modelUploadSettings = value; }

    public bool GetStrictMode()
    {
        return strictMode;
    }

    public void SetStrictMode(bool value)
    {
        strictMode = value;
    }
}
