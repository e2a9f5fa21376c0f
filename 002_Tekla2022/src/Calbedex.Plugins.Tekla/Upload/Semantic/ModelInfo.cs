/// <summary>
/// Holds metadata for one model through plain get/set pairs and a Name property. Nothing is
/// validated, so each value is whatever was last set.
/// </summary>
public sealed class ModelInfo
{
    private string _id;
    private string _code;
    private string _name;
    private string _comment;
    /// <summary>
    /// Reads 0 until SetVersion is called.
    /// </summary>
    private int _version;
    /// <summary>
    /// Nullable, so an unknown size can stay null instead of reading as 0.
    /// </summary>
    private long? _totalBytes;

    public string GetId()
    {
        return _id;
    }

    public void SetId(string id)
    {
        _id = id;
    }

    public string GetCode()
    {
        return _code;
    }

    public void SetCode(string code)
    {
        _code = code;
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string GetComment()
    {
        return _comment;
    }

    public void SetComment(string comment)
    {
        _comment = comment;
    }

    public int GetVersion()
    {
        return _version;
    }

    public void SetVersion(int version)
    {
        _version = version;
    }

    public long? GetTotalBytes()
    {
        return _totalBytes;
    }

    public void SetTotalBytes(long? totalBytes)
    {
        _totalBytes = totalBytes;
    }
}
