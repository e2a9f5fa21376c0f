/*
 * Holds a name, a payload object, a description string and a byte count for one item as plain
 * fields; Name is a property, while the other three are read and written through get/set method
 * pairs.
 */
using Tekla.Structures.Model;

internal sealed class ItemInfo
{
    private string name;
    private ItemPayload payload;
    private string description;
    /// <summary>
    /// Stored exactly as passed to SetByteCount; nothing here ties it to the payload or rejects
    /// negative values.
    /// </summary>
    private long byteCount;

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

    public ItemPayload GetPayload()
    {
        return payload;
    }

    public void SetPayload(ItemPayload file)
    {
        payload = file;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string hash)
    {
        description = hash;
    }

    public long GetByteCount()
    {
        return byteCount;
    }

    public void SetByteCount(long size)
    {
        byteCount = size;
    }
}
