using Calbedex.Plugins.Core.Client.Shared.Models;
using System;

public sealed class ProjectRecord2 : IRecordStamp, IContextProvider
{
    private long id;

    private string title;

    private DateTime? modifiedDate;

    private KeyValueStringString owner;

    public long GetId()
    {
        return this.id;
    }

    public void SetId(long value)
    {
        this.id = value;
    }

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public DateTime? GetModifiedDate()
    {
        return this.modifiedDate;
    }

    public void SetModifiedDate(DateTime? value)
    {
        this.modifiedDate = value;
    }

    public KeyValueStringString GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(KeyValueStringString value)
    {
        this.owner = value;
    }

    public LongId GetContext() => (LongId)GetId();

    public string TitleValue() => GetTitle();

    public DateTime? ModifiedDateValue() => GetModifiedDate();

    public KeyValueStringString OwnerValue() => GetOwner();
}
