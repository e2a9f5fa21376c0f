/// <summary>
/// Bundles one upload item and its file for import. It creates the importer from the file and
/// copies the upload item's ids, preview and attachment once, at construction. The owning building
/// model is attached later through AssignOwner.
/// </summary>
public class ModelContext
{
    private long _size;
    private string _path;
    private readonly string _key;
    private ModelImporter _source;
    /// <summary>
    /// Stays null until AssignOwner is called.
    /// </summary>
    private BuildingModel _owner;
    private readonly ItemConverter _store;
    private readonly UploadConfig _config;

    public ModelContext(FileUploadItem uploadItem, FileItem fileItem)
    {
        // SetSource is private, so the importer created here is the only one this context ever
        // holds.
        SetSource(new ModelImporter(fileItem));
        Size = uploadItem.GetBuildingModelId();
        Path = uploadItem.ExternalId;
        _key = uploadItem.GetNativeGuid();
        _store = uploadItem.Preview;
        _config = uploadItem.GetAttachment();
    }

    public long Size
    {
        get { return _size; }
        set { _size = value; }
    }

    public string Path
    {
        get { return _path; }
        set { _path = value; }
    }

    public string Key
    {
        get { return _key; }
    }

    public ModelImporter GetSource()
    {
        return _source;
    }

    private void SetSource(ModelImporter source)
    {
        _source = source;
    }

    public BuildingModel Owner
    {
        get { return _owner; }
        private set { _owner = value; }
    }

    public ItemConverter Store
    {
        get { return _store; }
    }

    public UploadConfig Config
    {
        get { return _config; }
    }

    public void AssignOwner(BuildingModel owner)
    {
        Owner = owner;
    }
}
