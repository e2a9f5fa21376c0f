// ReSharper disable All


public sealed class FileDocument
{
    private string title;
    private byte[] data;
    private string mimeType;
    private string fileName;
    private int version;
    private int revision;


    private int priority;
    private string category;
    private ElementRecord owner;


    public string Title
    {
        get
        {
            FileDocument self = this;
            return self.title;
        }
        set { this.title = value; }
    }

    public byte[] Data
    {
        get
        {
            FileDocument self = this;
            return self.data;
        }
        set { this.data = value; }
    }

    public string MimeType
    {
        get
        {
            FileDocument self = this;
            return self.mimeType;
        }
        set { this.mimeType = value; }
    }

    public string FileName
    {
        get
        {
            FileDocument self = this;
            return self.fileName;
        }
        set { this.fileName = value; }
    }

    public int Version
    {
        get
        {
            FileDocument self = this;
            return self.version;
        }
        set { this.version = value; }
    }


    public int Revision
    {
        get
        {
            FileDocument self = this;
            return self.revision;
        }
        set { this.revision = value; }
    }

    public bool GetEnabled()
    {
        FileDocument self = this;
        return self.enabled;
    }

    public void SetEnabled(bool value) => this.enabled = value;

    public int Priority
    {
        get
        {
            FileDocument self = this;
            return self.priority;
        }
        set { this.priority = value; }
    }

    public string Category
    {
        get
        {
            FileDocument self = this;
            return self.category;
        }
        set { this.category = value; }
    }

    public ElementRecord Owner
    {
        get
        {
            FileDocument self = this;
            return self.owner;
        }
        set { this.owner = value; }
    }


    private bool enabled;
}
