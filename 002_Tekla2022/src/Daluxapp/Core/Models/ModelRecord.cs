/*
 * Stores one model entry's source, name, description, visibility, code, size, lock state and
 * modification time as plain fields, with no validation or derived values.
 */
using System;

public sealed class ModelRecord
{
    private ModelSource source;
    private string name;
    private string description;
    private bool isVisible;
    private string code;
    /// <summary>
    /// The size is stored exactly as given, with no unit or range check.
    /// </summary>
    private long size;
    private bool isLocked;
    /// <summary>
    /// Holds DateTime.MinValue until SetModified is called.
    /// </summary>
    private DateTime modified;

    public ModelSource GetSource()
    {
        return source;
    }

    public void SetSource(ModelSource value)
    {
        source = value;
    }

    /// <summary>
    /// Name is the only value exposed as a property; every other value uses a Get/Set method pair.
    /// </summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    public long GetSize()
    {
        return size;
    }

    public void SetSize(long value)
    {
        size = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public DateTime GetModified()
    {
        return modified;
    }

    public void SetModified(DateTime value)
    {
        modified = value;
    }
}
