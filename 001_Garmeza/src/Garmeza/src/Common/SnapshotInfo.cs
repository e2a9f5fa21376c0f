/*
 * Builds a snapshot of two keys, a label and item records from a plugin document and component
 * info, where any missing source leaves the matching value null. Items are converted once in the
 * constructor, and the getters return the stored values themselves.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class SnapshotInfo
{
    private long? minKey;
    private long? maxKey;
    private string label;
    private List<ProjectRecord2> items;

    public SnapshotInfo(PluginDocument document, ComponentInfo info)
    {
        PropertyDraft draft = info != null ? info.Draft : null;
        // MinKey comes from the draft's deadline and MaxKey from the document's start date, each
        // through ToNullableLong.
        SetMinKey(draft != null ? IdConversionExtensions.ToNullableLong(draft.Deadline) : null);
        SetMaxKey(document != null ? IdConversionExtensions.ToNullableLong(document.GetStartDate()) : null);
        SetLabel(info != null ? info.Label : null);

        List<IRecordStamp> stamps = draft != null ? draft.GetItems() : null;
        // Null stamps are dropped before conversion; the list stays null when there is no draft or
        // GetItems returns null.
        SetItems(stamps != null ? stamps.Where(stamp => stamp != null).Select(ToRecord).ToList() : null);
    }

    private static ProjectRecord2 ToRecord(IRecordStamp stamp)
    {
        ProjectRecord2 record = new ProjectRecord2();
        // The context value, cast to long, becomes the record's id.
        record.SetId((long)stamp.GetContext());
        record.SetTitle(stamp.TitleValue());
        record.SetModifiedDate(stamp.ModifiedDateValue());
        record.SetOwner(stamp.OwnerValue());
        return record;
    }

    public long? GetMinKey()
    {
        return minKey;
    }

    public void SetMinKey(long? value)
    {
        minKey = value;
    }

    public long? GetMaxKey()
    {
        return maxKey;
    }

    public void SetMaxKey(long? value)
    {
        maxKey = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public List<ProjectRecord2> GetItems()
    {
        return items;
    }

    public void SetItems(List<ProjectRecord2> value)
    {
        items = value;
    }
}
