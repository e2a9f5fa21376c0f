/*
 * Stores an optional revision and an optional timestamp for a snapshot. Both start as null, and
 * each setter accepts null to clear its value.
 */
using System;

public sealed class Snapshot
{
    private LongId? revision;
    private DateTime? timestamp;

    public LongId? GetRevision()
    {
        return revision;
    }

    public void SetRevision(LongId? value)
    {
        revision = value;
    }

    public DateTime? GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(DateTime? value)
    {
        timestamp = value;
    }
}
