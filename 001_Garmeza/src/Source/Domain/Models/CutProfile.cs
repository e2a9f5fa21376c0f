using System.Collections.Generic;

public sealed class ProjectRecord : IProjectSelection
{
    private LongId? version;

    private string label;

    private long? sizeBytes;

    private long? modifiedTicks;

    private long? createdTicks;

    private string owner;

    private string category;

    private string name;

    private string folder;

    private string description;

    private List<IRecordStamp> tags;

    public LongId? GetVersion()
    {
        return version;
    }

    public void SetVersion(LongId? value)
    {
        version = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public long? GetSizeBytes()
    {
        return sizeBytes;
    }

    public void SetSizeBytes(long? value)
    {
        sizeBytes = value;
    }

    public long? GetModifiedTicks()
    {
        return modifiedTicks;
    }

    public void SetModifiedTicks(long? value)
    {
        modifiedTicks = value;
    }

    public long? GetCreatedTicks()
    {
        return createdTicks;
    }

    public void SetCreatedTicks(long? value)
    {
        createdTicks = value;
    }

    public string GetOwner()
    {
        return owner;
    }

    public void SetOwner(string value)
    {
        owner = value;
    }

    public string GetCategory()
    {
        return category;
    }

    public void SetCategory(string value)
    {
        category = value;
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string GetFolder()
    {
        return folder;
    }

    public void SetFolder(string value)
    {
        folder = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public List<IRecordStamp> GetTags()
    {
        return tags;
    }

    public void SetTags(List<IRecordStamp> value)
    {
        tags = value;
    }

    public List<IRecordStamp> GetTagsOrEmpty()
    {
        return GetTags() ?? new List<IRecordStamp>();
    }

    public string GetDisplayName()
    {
        return Name;
    }

    // The native file guid that the upload mappers match a selection by; a project record holds none, so they match it by its version.
    public string GetGuid()
    {
        return null;
    }
}
