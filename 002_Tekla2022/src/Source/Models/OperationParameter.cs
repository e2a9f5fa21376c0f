/// <summary>
/// Holds a file's name, enabled flag, nullable byte size and path. The last three sit in private
/// fields behind paired get and set methods.
/// </summary>
public sealed class FileInfoRecord
{
    bool isEnabled;
    long? sizeBytes;
    string path;

    public string Name { get; set; }

    public bool GetIsEnabled() => isEnabled;

    public void SetIsEnabled(bool value) => this.isEnabled = value;

    public long? GetSizeBytes() => sizeBytes;

    public void SetSizeBytes(long? value) => this.sizeBytes = value;

    public string GetPath() => path;

    public void SetPath(string value) => this.path = value;
}
