/*
 * Mutable holder for one publish job: target, name and source as properties, and header, footer
 * and payload through get/set method pairs. Every member is nullable and no setter validates, so
 * readers must handle null.
 */
#nullable enable

public sealed class PublishRequest
{
    string? target;
    string? name;
    string? source;
    string? header;
    string? footer;
    byte[]? payload;

    public string? Target
    {
        get { return this.target; }
        set { this.target = value; }
    }

    public string? Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    public string? Source
    {
        get { return this.source; }
        set { this.source = value; }
    }

    public string? GetHeader()
    {
        return this.header;
    }

    public void SetHeader(string? value)
    {
        this.header = value;
    }

    public string? GetFooter()
    {
        return this.footer;
    }

    public void SetFooter(string? value)
    {
        this.footer = value;
    }

    /// <summary>
    /// Returns the stored array itself, so a caller's changes alter this request's payload.
    /// </summary>
    public byte[]? GetPayload()
    {
        return this.payload;
    }

    public void SetPayload(byte[]? value)
    {
        this.payload = value;
    }
}
