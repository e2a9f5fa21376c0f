/*
 * Plain mutable record for one export entry, holding an owning Document2, a name, path, category,
 * size, two flags and a creation time, with no validation or change tracking.
 */
using System;

#region tsm_stuff
/// <summary>
/// Fields that are never set keep their defaults: null references, false flags, zero size and the
/// default DateTime value.
/// </summary>
public sealed class ExportRecord
{
    private Document2 owner;
    private string name;
    private string path;
    private bool flagged;
    private string category;
    private long size;
    private bool active;
    private DateTime created;
    public Document2 GetOwner()
    {
        return owner;
    }

    public void SetOwner(Document2 value)
    {
        owner = value;
    }

    /// <summary>
    /// Name is the only member exposed as a property; every other field uses a Get/Set method pair,
    /// so callers must use both forms.
    /// </summary>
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

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public bool GetFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    public string GetCategory()
    {
        return category;
    }

    public void SetCategory(string value)
    {
        category = value;
    }

    public long GetSize()
    {
        return size;
    }

    public void SetSize(long value)
    {
        size = value;
    }

    public bool GetActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public DateTime GetCreated()
    {
        return created;
    }

    public void SetCreated(DateTime value)
    {
        created = value;
    }
}
#endregion
