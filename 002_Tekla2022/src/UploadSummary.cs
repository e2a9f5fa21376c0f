/*
 * Mutable holder for one upload's progress: bytes sent against total bytes, a name, a completion
 * flag and the list of file entries. Setters store values as given, with no check that sent stays
 * within total, and the items list stays null until SetItems is called.
 */
using System.Collections.Generic;

public sealed class UploadSummary
{
    private long bytesSent;
    private long bytesTotal;
    private string name;
    private bool isComplete;
    private List<FileEntry3> items;

    public long GetBytesSent()
    {
        return bytesSent;
    }

    public void SetBytesSent(long value)
    {
        bytesSent = value;
    }

    public long GetBytesTotal()
    {
        return bytesTotal;
    }

    public void SetBytesTotal(long value)
    {
        bytesTotal = value;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public bool GetIsComplete()
    {
        return isComplete;
    }

    public void SetIsComplete(bool value)
    {
        isComplete = value;
    }

    public List<FileEntry3> GetItems()
    {
        return items;
    }

    public void SetItems(List<FileEntry3> value)
    {
        items = value;
    }
} // UploadSummary
