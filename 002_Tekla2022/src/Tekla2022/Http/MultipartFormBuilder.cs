/// <summary>
/// Builds a multipart form one part at a time. Each Add method creates a part request with the
/// current partCounter, which starts at 1, and then adds typed content and named fields before
/// passing it to AddPart. The file variants differ only in their extras: plain metadata, a byte
/// range given by start and length, or a range plus metadata. A text part carries just a text and a
/// name.
/// </summary>
internal class MultipartFormBuilder : Layers
{
    protected int partCounter = 1;

    public MultipartFormBuilder(string name, string description = null)
        : base(name, description, false)
    {
    }

    protected Layers.BuildRequest CreatePart(string partType)
    {
        return new Layers.BuildRequest(partType, partCounter, 1);
    }

    public void AddTextPart(string text, string name)
    {
        AddPart(CreatePart(StringPool.GetString(744418621))
            .WithField(StringPool.GetString(744418593), text)
            .WithField(StringPool.GetString(744418640), name));
    }

    public void AddFilePart(byte[] data, string name, string fileName, string metadata)
    {
        AddPart(CreatePart(StringPool.GetString(744418627))
            .WithContent<byte[]>(StringPool.GetString(744418677), data)
            .WithField(StringPool.GetString(744418640), name)
            .WithField(StringPool.GetString(744418593), fileName)
            .WithField(StringPool.GetString(744418660), metadata));
    }

    /// <summary>
    /// The start and length values are stored as long fields on the part. The data array is passed
    /// as it is, not sliced here.
    /// </summary>
    public void AddFilePartWithRange(byte[] data, string name, string fileName, long start, long length)
    {
        AddPart(CreatePart(StringPool.GetString(744418711))
            .WithContent<byte[]>(StringPool.GetString(744418677), data)
            .WithField(StringPool.GetString(744418640), name)
            .WithField(StringPool.GetString(744418593), fileName)
            .WithField<long>(StringPool.GetString(744418692), start)
            .WithField<long>(StringPool.GetString(744418745), length));
    }

    public void AddFilePartWithMetadata(byte[] data, string name, string fileName, long start, long length, string metadata)
    {
        AddPart(CreatePart(StringPool.GetString(744418729))
            .WithContent<byte[]>(StringPool.GetString(744418677), data)
            .WithField(StringPool.GetString(744418640), name)
            .WithField(StringPool.GetString(744418593), fileName)
            .WithField<long>(StringPool.GetString(744418692), start)
            .WithField<long>(StringPool.GetString(744418745), length)
            .WithField(StringPool.GetString(744418660), metadata));
    }
}
