// ReSharper disable All

public sealed class ItemMetadata
{

    private long timestamp;



    private System.Collections.Generic.List<string> tags;

    public long GetTimestamp()
    {
        ItemMetadata self = this;
        return self.timestamp;
    }

    public void SetTimestamp(long value) => this.timestamp = value;

    public System.Collections.Generic.List<string> GetTags()
    {
        ItemMetadata self = this;
        return self.tags;
    }

    public void SetTags(System.Collections.Generic.List<string> value) => this.tags = value;


    private System.Collections.Generic.List<string> aliases;

    public System.Collections.Generic.List<string> GetAliases()
    {
        ItemMetadata self = this;
        return self.aliases;
    }

    public void SetAliases(System.Collections.Generic.List<string> value) => this.aliases = value;
}
