/// <summary>
/// File record with a name, a GUID string and a folder id.
/// </summary>
internal sealed class FileRecord2 {
    public string FileName;
    public string GUID;
    public long FolderID;
}
