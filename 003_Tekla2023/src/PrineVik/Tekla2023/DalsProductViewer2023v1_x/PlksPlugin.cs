/// <summary>
/// Holds a file identifier and a hash string alongside whatever the OperationResult base carries;
/// both properties only store and return their backing fields.
/// </summary>
internal sealed class FileRecord : OperationResult
{
    private string fileId;
    private string hash;
    public string FileId
    {
        get
        {
            return fileId;
        }
        set
        {
            fileId = value;
        }
    }
    public string Hash
    {
        get
        {
            return hash;
        }
        set
        {
            hash = value;
        }
    }

}
