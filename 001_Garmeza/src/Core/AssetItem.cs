/// <summary>
/// A package file of an export as it is uploaded: the schema file (name, content, version), the plug-in
/// directory, the model upload settings, the counts of its type compositions, extensions and main types,
/// and the storage key (upload slot) it was uploaded to.
/// The obfuscated fields ter..tez are the same data under the names that ItemValidator2 and ExportSession read.
/// </summary>
public sealed class AssetItem
{
    // schema file name
    public string ter;

    // schema file content
    public byte[] tes;

    // plug-in directory
    public string tet;

    // schema file version
    public string teu;

    // counts of the type compositions, extensions and main types
    public int tev;

    public int tew;

    public int tex;

    // storage key (upload slot guid)
    public string tey;

    // model upload settings
    public ModelUploadSettings tez;

    private bool strictMode;

    public string SchemaFileName { get => ter; set => ter = value; }

    public byte[] SchemaFileContent { get => tes; set => tes = value; }

    public string PluginDirectory { get => tet; set => tet = value; }

    public string SchemaFileVersion { get => teu; set => teu = value; }

    public int TypeCompositions { get => tev; set => tev = value; }

    public int TypeExtensions { get => tew; set => tew = value; }

    public int TypeMain { get => tex; set => tex = value; }

    public string StorageKey { get => tey; set => tey = value; }

    public string UploadId { get => tey; set => tey = value; }

    public string FileName { get => ter; set => ter = value; }

    public ModelUploadSettings TeklaAssemblyPath { get => tez; set => tez = value; }

    public bool kdp()
    {
        return strictMode;
    }

    public void SetStrictMode(bool value)
    {
        strictMode = value;
    }
}
