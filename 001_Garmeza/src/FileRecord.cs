/// <summary>
/// Holds a file's name and its size in bytes as plain mutable values, with no checks on either.
/// </summary>
public sealed class FileRecord
{
    private long sizeBytes;
    private string name;

    public long GetSizeBytes()
    {
        return sizeBytes;
    }

    public void SetSizeBytes(long value)
    {
        sizeBytes = value;
    }

    public string Name {
        get => name;
        set => name = value;
    }
}
