/*
 * Holds eleven values for a record, each behind a Get/Set method pair that reads or overwrites one
 * private field, with no validation or conversion.
 */
using System;

public sealed class ExportRecord2
{
    /// <summary>
    /// Backs GetProjectId and SetProjectId; the backing field names differ from their accessors, so
    /// match fields to accessors by the accessor bodies, not by name.
    /// </summary>
    private long teklaLoadingAssemblies;
    /// <summary>
    /// Backs the parent id; it stays null until SetParentId is called with a value.
    /// </summary>
    private long? totalTime;
    private string xml;
    private TimeRecord saveResult;
    private string tim;
    /// <summary>
    /// Backs the creation time; it is default(DateTime), i.e. DateTime.MinValue, until set.
    /// </summary>
    private DateTime saveTime;
    /// <summary>
    /// Backs GetDescription, while GetPath reads the field merge.
    /// </summary>
    private string path;
    private string merge;
    /// <summary>
    /// teklaFileName backs the author, and userName, below, backs the status.
    /// </summary>
    private string teklaFileName;
    private string userName;
    private LabelSet2 category;

    public long GetProjectId()
    {
        return teklaLoadingAssemblies;
    }

    public void SetProjectId(long value)
    {
        teklaLoadingAssemblies = value;
    }

    public long? GetParentId()
    {
        return totalTime;
    }

    public void SetParentId(long? value)
    {
        totalTime = value;
    }

    public string GetTitle()
    {
        return xml;
    }

    public void SetTitle(string value)
    {
        xml = value;
    }

    public TimeRecord GetOwner()
    {
        return saveResult;
    }

    public void SetOwner(TimeRecord value)
    {
        saveResult = value;
    }

    public string GetCode()
    {
        return tim;
    }

    public void SetCode(string value)
    {
        tim = value;
    }

    public DateTime GetCreatedAt()
    {
        return saveTime;
    }

    public void SetCreatedAt(DateTime value)
    {
        saveTime = value;
    }

    public string GetDescription()
    {
        return path;
    }

    public void SetDescription(string value)
    {
        path = value;
    }

    public string GetPath()
    {
        return merge;
    }

    public void SetPath(string value)
    {
        merge = value;
    }

    public string GetAuthor()
    {
        return teklaFileName;
    }

    public void SetAuthor(string value)
    {
        teklaFileName = value;
    }

    public string GetStatus()
    {
        return userName;
    }

    public void SetStatus(string value)
    {
        userName = value;
    }

    public LabelSet2 GetCategory()
    {
        return category;
    }

    public void SetCategory(LabelSet2 value)
    {
        category = value;
    }
}
