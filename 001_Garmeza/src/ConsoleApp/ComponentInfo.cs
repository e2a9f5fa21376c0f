using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Base of the files of an upload (IfcUploadFile for models, WebFileRecord for drawings and views):
/// what the web page sent for the file (PluginWeb_File) plus what the upload fills in later.
/// </summary>
public abstract class ComponentInfo
{
    // Native CAD name of the file, as the web page sent it
    public readonly string NativeCadName;

    private string title;

    private ViewKind assetType;

    private PropertyDraft draft;

    private ItemCollection tags;

    private SnapshotInfo snapshot;

    private readonly string nativeGuid;

    private readonly long buildingModelId;

    private readonly string externalId;

    private string folderId;

    private int sortOrder;

    private long size;

    private string label;

    protected ComponentInfo(PluginWeb_File file)
    {
        NativeCadName = file.NativeCadName;
        nativeGuid = file.NativeFileGuid;
        buildingModelId = (long)file.BuildingModelId;
        externalId = file.BuildingModelExternalId;
        assetType = file.FileAssetType;
    }

    public string Title
    {
        get { return title; }
        private set { title = value; }
    }

    public ViewKind AssetType
    {
        get { return assetType; }
        private set { assetType = value; }
    }

    public PropertyDraft Draft
    {
        get { return draft; }
        private set { draft = value; }
    }

    public ItemCollection Tags
    {
        get { return tags; }
        private set { tags = value; }
    }

    // code of the file in its model folder (ModelFolderUpdater)
    public string Code { get; set; }

    public string Label => label;

    // Native file guid: the key of the file within a document
    public string GetNativeGuid()
    {
        return nativeGuid;
    }

    public long GetBuildingModelId()
    {
        return buildingModelId;
    }

    public string GetFileId()
    {
        return GetNativeGuid();
    }

    public string GetGuid()
    {
        return GetNativeGuid();
    }

    public long GetModelId()
    {
        return GetBuildingModelId();
    }

    public string GetExternalId()
    {
        return externalId;
    }

    public int GetSortOrder()
    {
        return sortOrder;
    }

    public SnapshotInfo GetSnapshot()
    {
        return snapshot;
    }

    public void SetSnapshot(SnapshotInfo value)
    {
        snapshot = value;
    }

    public void SetFolderId(string value)
    {
        folderId = value;
    }

    public void SetSortOrder(int value)
    {
        sortOrder = value;
    }

    public void SetTitle(string value)
    {
        Title = value;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public void SetDraft(PropertyDraft value)
    {
        Draft = value;
    }

    // size of the file in its model folder (ModelFolderUpdater)
    public void SetSize(long value)
    {
        size = value;
    }
}
